/*
 * Runs a search app screen that shows one of three panels, search, result or picture, tracked in
 * liveScreen. AppStart grows the object from 0.7 to full scale and fades it in. AppStop reverses
 * that and unwinds any open panel through ReturnToSearch. Picking a history entry copies its text
 * into the search box, and searching only advances to the result panel when the fifth entry was
 * picked. From the result panel the whole object slides aside to show the picture panel. Each
 * panel change raises the touch stack, runs iTween animations and then waits. Only after the wait
 * does it update liveScreen, refresh the under bar and lower the touch stack.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

using I2.Loc;
using System.Collections;

public class GoogleAppControl : MonoBehaviour {

	/// <summary>
	/// Singleton set in Awake, so the last instance to wake is the one other scripts reach.
	/// </summary>
	public static GoogleAppControl me = null;

	public CanvasGroup AppCV;
	public CanvasGroup ResultCV;
	public CanvasGroup MorsePictureCV;

	public GameObject SearchObject;
	public Button SearchButton;
	public Image IconImage;

	[HideInInspector]
	public LiveScreen liveScreen;
	/// <summary>
	/// Changed only after a transition's wait ends, so while an animation is running it still names
	/// the panel being left.
	/// </summary>
	public enum LiveScreen {
		Search,
		Result,
		Picure
	};

	public TextMeshProUGUI SearchText;

	public TextMeshProUGUI HistoryText1;
	public TextMeshProUGUI HistoryText2;
	public TextMeshProUGUI HistoryText3;
	public TextMeshProUGUI HistoryText4;
	public TextMeshProUGUI HistoryText5;

	public TextMeshProUGUI ResultText;

	public CanvasGroup HistoryCV;
	bool historyIsShown = false;

	/// <summary>
	/// Which history entry, from 1 to 5, was last copied into the search box; AppStart sets it to
	/// 0, and only 5 lets a search reach the result panel.
	/// </summary>
	int historyNum = 0;

	void Awake () {
		me = this;
	}

	// Use this for initialization
	void Start () {

		// Starts at the same 0.7 scale that AppStopIE leaves and AppStartIE grows from.
		transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);

		// Each text's font asset is loaded from Resources by the name that the localization key
		// TMP_FONT gives for the current language.
		SearchText.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));
		HistoryText1.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));
		HistoryText2.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));
		HistoryText3.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));
		HistoryText4.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));
		HistoryText5.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));

		ResultText.font = Resources.Load<TMP_FontAsset> (ScriptLocalization.Get ("TMP_FONT"));
	}

	public void AppStart () {
		StartCoroutine ("AppStartIE");
	}

	/// <summary>
	/// Clears the search box and the history list before the fade. Touch and the GOOGLE live screen
	/// are enabled only after the 0.3 s tweens finish, so input cannot reach half-shown content.
	/// </summary>
	IEnumerator AppStartIE () {

		yield return new WaitForSeconds (0.1f);

		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;

		SearchText.text = string.Empty;
		historyNum = 0;

		HistoryCV.alpha = 0;
		HistoryCV.interactable = false;
		HistoryCV.blocksRaycasts = false;
		historyIsShown = false;

		iTween.ScaleTo (this.gameObject, new Vector3 (1f, 1f, 1f), 0.3f);
		// Tweens start from the current alpha, so an interrupted fade continues from where it
		// stopped; iTween calls AppGroupAlpha by name on this object on each update.
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));

		yield return new WaitForSeconds (0.3f);

		GameController.me.liveScreen = GameController.LiveScreen.GOOGLE;
		GameController.me.IsTouchAvailable = true;
		UnderBarControl.me.ShowBar ();
	}

	public void AppStop () {
		StartCoroutine ("AppStopIE");
	}

	/// <summary>
	/// Disables touch first. ReturnToSearch runs its own coroutine, so an open result or picture
	/// panel unwinds at the same time as the close animation. AppCV keeps blocking raycasts until
	/// the 0.3 s wait ends.
	/// </summary>
	IEnumerator AppStopIE () {

		GameController.me.IsTouchAvailable = false;
		ReturnToSearch ();

		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));

		UnderBarControl.me.HideBar ();
		KeyPadControl.me.HidePad ();

		yield return new WaitForSeconds (0.3f);

		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
	}

	public void SearchToResult () {
		StartCoroutine (SearchToResultIE ());
	}

	/// <summary>
	/// Sets the result text before the fade so the old text is not shown. The search bar rises to
	/// local y 105 over 0.5 s while the result panel fades in over 0.3 s, so the wait covers the
	/// longer tween.
	/// </summary>
	IEnumerator SearchToResultIE () {

		GameController.me.UpTouchStack ();

		yield return new WaitForSeconds (0.1f);

		ResultText.text = ScriptLocalization.Get ("LB_GOOGLE_2_6");

		iTween.MoveTo (SearchObject, iTween.Hash ("y", 105f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad, "isLocal", true));
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", ResultCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "ResultGroupAlpha"));

		SearchButton.interactable = false;
		IconImage.CrossFadeAlpha (0, 0.3f, false);

		yield return new WaitForSeconds (0.5f);

		liveScreen = LiveScreen.Result;
		UnderBarControl.me.UpdateBarState ();

		ResultCV.interactable = true;
		ResultCV.blocksRaycasts = true;

		GameController.me.DownTouchStack ();
	}

	/// <summary>
	/// Does nothing when already on the search panel. From the picture panel it jumps straight to
	/// search instead of stepping back through the result panel.
	/// </summary>
	public void ReturnToSearch () {
		if (liveScreen == LiveScreen.Result) {
			StartCoroutine (ResultToSearchIE ());
		}
		else if (liveScreen == LiveScreen.Picure) {
			StartCoroutine (PicToSearchIE ());
		}
	}

	IEnumerator ResultToSearchIE () {

		GameController.me.UpTouchStack ();

		ResultCV.interactable = false;
		ResultCV.blocksRaycasts = false;

		iTween.MoveTo (SearchObject, iTween.Hash ("y", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad, "isLocal", true));
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", ResultCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "ResultGroupAlpha"));

		SearchButton.interactable = true;
		IconImage.CrossFadeAlpha (1, 0.2f, false);

		yield return new WaitForSeconds (0.3f);

		liveScreen = LiveScreen.Search;
		UnderBarControl.me.UpdateBarState ();

		GameController.me.DownTouchStack ();
	}

	/// <summary>
	/// Unlike ReturnToSearch, the picture panel steps back only one level, to the result panel.
	/// </summary>
	public void BackButtonClicked () {
		if (liveScreen == LiveScreen.Result) {
			StartCoroutine (ResultToSearchIE ());
		}
		else if (liveScreen == LiveScreen.Picure) {
			StartCoroutine (PicToResultIE ());
		}
	}

	public void ResultToPic () {
		StartCoroutine (ResultToPicIE ());
	}

	IEnumerator ResultToPicIE () {

		GameController.me.UpTouchStack ();

		// Slides the whole app object to world x -151, with no isLocal, to bring the picture panel
		// into view.
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", -151f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", MorsePictureCV.alpha, "to", 1f, "time", 0.2f, "onupdate", "PictureGroupAlpha"));

		yield return new WaitForSeconds (0.3f);

		MorsePictureCV.interactable = true;
		MorsePictureCV.blocksRaycasts = true;

		liveScreen = LiveScreen.Picure;
		UnderBarControl.me.UpdateBarState ();

		GameController.me.DownTouchStack ();
	}

	IEnumerator PicToResultIE () {

		GameController.me.UpTouchStack ();

		MorsePictureCV.interactable = false;
		MorsePictureCV.blocksRaycasts = false;

		iTween.ValueTo (this.gameObject, iTween.Hash ("from", MorsePictureCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "PictureGroupAlpha"));
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad));

		yield return new WaitForSeconds (0.3f);

		liveScreen = LiveScreen.Result;
		UnderBarControl.me.UpdateBarState ();

		GameController.me.DownTouchStack ();
	}

	/// <summary>
	/// Only the picture panel fades. The search bar and the result alpha are set with zero-time
	/// tweens, so the result panel never shows while the object slides back to x 0.
	/// </summary>
	IEnumerator PicToSearchIE () {

		GameController.me.UpTouchStack ();

		iTween.ValueTo (this.gameObject, iTween.Hash ("from", MorsePictureCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "PictureGroupAlpha"));
		iTween.MoveTo (SearchObject, iTween.Hash ("y", 0f, "time", 0f, "easetype", iTween.EaseType.easeInOutQuad, "isLocal", true));

		MorsePictureCV.interactable = false;
		MorsePictureCV.blocksRaycasts = false;

		ResultCV.interactable = false;
		ResultCV.blocksRaycasts = false;

		SearchButton.interactable = true;
		IconImage.CrossFadeAlpha (1, 0.2f, false);

		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", ResultCV.alpha, "to", 0f, "time", 0f, "onupdate", "ResultGroupAlpha"));

		yield return new WaitForSeconds (0.3f);

		liveScreen = LiveScreen.Search;
		UnderBarControl.me.UpdateBarState ();

		GameController.me.DownTouchStack ();
	}

	/// <summary>
	/// Setters that the iTween ValueTo calls invoke by name on each update; each one writes a
	/// single canvas group's alpha.
	/// </summary>
	void AppGroupAlpha (float alpha) {
		AppCV.alpha = alpha;
	}

	void PictureGroupAlpha (float alpha) {
		MorsePictureCV.alpha = alpha;
	}

	void ResultGroupAlpha (float alpha) {
		ResultCV.alpha = alpha;
	}

	/// <summary>
	/// Works only on the search panel. The entry texts are reloaded from localization each time the
	/// list opens.
	/// </summary>
	public void ShowHistory () {
		if (liveScreen == LiveScreen.Search) {
			HistoryText1.text = ScriptLocalization.Get ("LB_GOOGLE_2_1");
			HistoryText2.text = ScriptLocalization.Get ("LB_GOOGLE_2_2");
			HistoryText3.text = ScriptLocalization.Get ("LB_GOOGLE_2_3");
			HistoryText4.text = ScriptLocalization.Get ("LB_GOOGLE_2_4");
			HistoryText5.text = ScriptLocalization.Get ("LB_GOOGLE_2_5");

			HistoryCV.alpha = 1;
			HistoryCV.interactable = true;
			HistoryCV.blocksRaycasts = true;
			historyIsShown = true;
		}
	}

	/// <summary>
	/// Values outside 1 to 5 are ignored. When the TerrorEvidence flag is 1, entry 3 reports
	/// achievement 9 and every other entry reports achievement 0.
	/// </summary>
	public void ChangeSearchText (int num) {
		if (num == 1) {
			SearchText.text = HistoryText1.text;
			historyNum = 1;
			if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
				AchievementControl.me.AchievedOrNot (0, false);
			}
		} else if (num == 2) {
			SearchText.text = HistoryText2.text;
			historyNum = 2;
			if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
				AchievementControl.me.AchievedOrNot (0, false);
			}
		} else if (num == 3) {
			SearchText.text = HistoryText3.text;
			historyNum = 3;
			if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
				AchievementControl.me.AchievedOrNot (9, false);
			}
		} else if (num == 4) {
			SearchText.text = HistoryText4.text;
			historyNum = 4;
			if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
				AchievementControl.me.AchievedOrNot (0, false);
			}
		} else if (num == 5) {
			SearchText.text = HistoryText5.text;
			historyNum = 5;
			if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
				AchievementControl.me.AchievedOrNot (0, false);
			}
		}
	}

	/// <summary>
	/// historyNum decides the outcome, not the text. Picking entry 5 opens the result panel, other
	/// text brings up a popup, and an empty box does nothing. The history list closes whenever
	/// touch is available.
	/// </summary>
	public void SearchButtonClicked () {
		if (GameController.me.IsTouchAvailable) {
			if (SearchText.text != string.Empty && historyNum != 5) {
				AlarmControl.me.PopUp (ScriptLocalization.Get( "LB_GOOGLE_1"));
			} else if (historyNum == 5) {
				SearchToResult ();
			}
			HistoryCV.alpha = 0;
			HistoryCV.interactable = false;
			HistoryCV.blocksRaycasts = false;
			historyIsShown = false;
		}
	}

	/// <summary>
	/// Has an effect only when touch is available and the TerrorEvidence flag is 1, in which case
	/// it reports achievement 0.
	/// </summary>
	public void MorsePictueClicked () {
		if (GameController.me.IsTouchAvailable) {
			if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
				AchievementControl.me.AchievedOrNot (0, false);
			}
		}
	}
}
