/*
 * Slides up a pad that lists the laws in LawsList as button rows and shows the text of the chosen
 * law. Showing the pad rebuilds the rows, reusing existing ones, then resets the text to a title
 * and the choice to the first law. Touching the text checks the chosen law's event number against
 * AchievementControl's current report number. A match marks that report achieved and any other
 * choice marks failure, while in the KillDickey state law event 10 first asks through AlarmControl
 * before an ending. The pad then hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LawPadControl : MonoBehaviour {

	public static LawPadControl me;

	public CanvasGroup LawPadCV;
	bool padIsShown;

	List<GameObject> madeLawList;
	public List<Laws> LawsList;
	public GameObject ListPrefab;
	public Transform ParentOfList;

	public TextMeshProUGUI ContentText;
	Laws ChosenLaw;

	void Awake() {
		me = this;
		// Starts empty. ResetLists reads element 0, so the list must hold at least one law before
		// the pad is shown.
		LawsList = new List<Laws>();
	}
	
	void Start() {
		madeLawList = new List<GameObject>();
		ContentText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
	}

	public void ShowPad() {
		StartCoroutine("ShowBarNow");
	}
	public void HidePad() {
		StartCoroutine("HideBarNow");
	}
	IEnumerator ShowBarNow() {
		if (!padIsShown) {
			GameController.me.UpTouchStack();
			padIsShown = true;
			LawPadCV.interactable = true;
			LawPadCV.blocksRaycasts = true;
			ListUp();
			ResetLists(true);
			iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ValueTo(gameObject, iTween.Hash("from", LawPadCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "LawPadCVGroupAlpha"));
			yield return new WaitForSeconds(0.3f);
			GameController.me.DownTouchStack();
		}
	}
	IEnumerator HideBarNow() {
		if (padIsShown) {
			GameController.me.UpTouchStack();
			iTween.MoveTo(gameObject, iTween.Hash("y", -82f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ValueTo(gameObject, iTween.Hash("from", LawPadCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "LawPadCVGroupAlpha"));
			yield return new WaitForSeconds(0.3f);
			LawPadCV.interactable = false;
			LawPadCV.blocksRaycasts = false;
			padIsShown = false;
			GameController.me.DownTouchStack();
		}
	}
	void LawPadCVGroupAlpha(float alpha) {
		LawPadCV.alpha = alpha;
	}

	/// <summary>
	/// Reuses existing rows by index, instantiates more as needed, then destroys any rows beyond
	/// the law count. For example, 5 rows and 3 laws leave 3 rows, after indices 4 and 3 are
	/// destroyed.
	/// </summary>
	public void ListUp() {
		int filledRowCount = 0;
		for (int a = 0; a < LawsList.Count; a++) {
			if (madeLawList.Count > a) {
				madeLawList[a].GetComponent<LawListButton>().SetButton(LawsList[a]);
			}
			else {
				GameObject row = Instantiate(ListPrefab);
				madeLawList.Add(row);
				row.transform.SetParent(ParentOfList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.GetComponent<LawListButton>().SetButton(LawsList[a]);
			}
			filledRowCount++;
		}
		if (madeLawList.Count > filledRowCount) {
			for (int a = madeLawList.Count - 1; a > filledRowCount - 1; a--) {
				Destroy(madeLawList[a]);
				madeLawList.RemoveAt(a);
			}
		}
	}
	/// <summary>
	/// Destroys every row; the next ListUp builds fresh ones.
	/// </summary>
	public void ResetAllPrepabs() {
		for (int a = 0; a < madeLawList.Count; a++) {
			Destroy(madeLawList[a]);
		}
		madeLawList.Clear();
	}
	public void ChangeText(Laws law) {
		ChosenLaw = law;
		ContentText.text = law.LawContent;
		ResetLists(false);
	}
	void ResetLists(bool isThisForStart = false) {
		for (int a = 0; a < madeLawList.Count; a++) {
			madeLawList[a].GetComponent<LawListButton>().ResetList();
		}
		// At start-up the text shows a title rather than a law's content. ChosenLaw is set to the
		// first law so that a touch has a law to check even before a row is chosen.
		if (isThisForStart) {
			if (PlayerPrefs.GetInt("KillDickey", 0) == 1) {
				ContentText.text = I2.Loc.ScriptLocalization.Get("LB_PATRIOT_TITLE_1");
			}
			else {
				ContentText.text = I2.Loc.ScriptLocalization.Get("LB_PATRIOT_TITLE");
			}
			ChosenLaw = LawsList[0];
			ResetLists(false);
		}
	}

	public void LawTextClicked() {
		if (GameController.me.IsTouchAvailable) {
			StartCoroutine("LawTextClickedIE");
		}
	}
	IEnumerator LawTextClickedIE() {
		GameController.me.UpTouchStack();
		// KillDickey set, a report number from 7 to 15 and law event 10 lead to the ending prompt.
		// Every other case, including KillDickey with another law, falls through to the report
		// checks.
		if (PlayerPrefs.GetInt("KillDickey", 0) == 1 && AchievementControl.me.ReportNum >= 7 && AchievementControl.me.ReportNum <= 15 && ChosenLaw.IntForEvent == 10) {
			AlarmControl.me.PopUpforEnding(I2.Loc.ScriptLocalization.Get("LB_ENDING_11_POP"));
			// Waits while the popup is open or while no button has been recorded yet; 1 means Ok
			// and 2 means Cancel.
			while(AlarmControl.me.IsOn || AlarmControl.me.WhichButtonNoneOkayCancel == 0) {
				yield return null;
			}
			if (AlarmControl.me.WhichButtonNoneOkayCancel == 1) {		// Ok
				AchievementControl.me.DeathToDickey();
			}
			else if (AlarmControl.me.WhichButtonNoneOkayCancel == 2) {	// Cancel
				// On Cancel the touch stack is lowered and the pad stays open.
				GameController.me.DownTouchStack();
				yield break;
			}
		}
		else {
			// Each report number from 7 to 15 has one matching law event. Reports 10 and 11 both
			// match event 9, and each also sets its own PlayerPrefsControl var to 2.
			if (AchievementControl.me.ReportNum == 7 && ChosenLaw.IntForEvent == 1) {
				AchievementControl.me.AchievedOrNot(7, true);
			}
			else if (AchievementControl.me.ReportNum == 8 && ChosenLaw.IntForEvent == 6) {
				AchievementControl.me.AchievedOrNot(8, true);
			}
			else if (AchievementControl.me.ReportNum == 9 && ChosenLaw.IntForEvent == 4) {
				AchievementControl.me.AchievedOrNot(9, true);
			}
			else if (AchievementControl.me.ReportNum == 10 && ChosenLaw.IntForEvent == 9) {
				PlayerPrefsControl.me.SetVars("GmailClicked", 2);
				AchievementControl.me.AchievedOrNot(10, true);
			}
			else if (AchievementControl.me.ReportNum == 11 && ChosenLaw.IntForEvent == 9) {
				PlayerPrefsControl.me.SetVars("TeleClicked", 2);
				AchievementControl.me.AchievedOrNot(11, true);
			}
			else if (AchievementControl.me.ReportNum == 12 && ChosenLaw.IntForEvent == 5) {
				AchievementControl.me.AchievedOrNot(12, true);
			}
			else if (AchievementControl.me.ReportNum == 13 && ChosenLaw.IntForEvent == 8) {
				AchievementControl.me.AchievedOrNot(13, true);
			}
			else if (AchievementControl.me.ReportNum == 14 && ChosenLaw.IntForEvent == 2) {
				AchievementControl.me.AchievedOrNot(14, true);
			}
			else if (AchievementControl.me.ReportNum == 15 && ChosenLaw.IntForEvent == 7) {
				AchievementControl.me.AchievedOrNot(15, true);
			}
			else {
				// Any mismatch, or a report number outside 7 to 15, reports failure with 0.
				AchievementControl.me.AchievedOrNot(0, false);
			}
		}
		yield return new WaitForSeconds(0.7f);

		HidePad();
		GameController.me.DownTouchStack();
	}
}
