/*
 * Shows and hides the contacts screen. Each transition is a coroutine, started by name, that
 * tweens the panel between 0.7 and 1 scale and between alpha 0 and 1, toggles the canvas group's
 * input, and shows or hides the under bar. Each coroutine opens with
 * GameController.me.UpTouchStack and closes with DownTouchStack after its 0.3 second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ContactsAppControl : MonoBehaviour
{
	public static ContactsAppControl me;

	public CanvasGroup AppCV;
	public TextMeshProUGUI NameOfDickey;

	// Use this for initialization
	void Awake()
	{
		me = this;
	}

	// Use this for initialization
	void Start()
	{
		gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

		// The font path is read from the localized TMP_FONT entry before the name is set.
		NameOfDickey.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
		NameOfDickey.text = EventController_LB.me.nameOfMe;
	}

	public void ContactsAppStart()
	{
		StartCoroutine("AppStart");
	}
	IEnumerator AppStart()
	{
		GameController.me.UpTouchStack();

		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;

		// Rows are rebuilt before the fade-in, so the list is filled as it appears.
		ContactListControl.me.ListUp();

		iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));

		yield return new WaitForSeconds(0.3f);

		GameController.me.liveScreen = GameController.LiveScreen.CONTACTS;

		UnderBarControl.me.ShowBar();

		GameController.me.DownTouchStack();
	}


	public void ContactsAppStop()
	{
		StartCoroutine("AppStop");
	}
	IEnumerator AppStop()
	{
		GameController.me.UpTouchStack();

		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));

		UnderBarControl.me.HideBar();

		yield return new WaitForSeconds(0.3f);

		// Input turns off only after the 0.3 second wait, by which time the 0.2 second fade has
		// finished.
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;

		GameController.me.DownTouchStack();
	}

	void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	public void ProfileButtonClicked(int num)
	{
		if (GameController.me.IsTouchAvailable)
		{
			// Passes the button's int argument through unchanged, together with false.
			AchievementControl.me.AchievedOrNot(num, false);
		}
	}
}
