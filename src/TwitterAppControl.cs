/*
 * Animates an in-game social app screen open and closed with iTween and shows either a passcode
 * panel or a content panel, depending on stored variables. Button handlers pass clicks on to other
 * singleton controllers. Each coroutine raises GameController's touch stack when it starts and
 * lowers it once its animation ends, so these Up and Down calls must stay paired. Awake publishes
 * the instance in me. ContentListUp fills the content texts on the first open only. Passcode, ID,
 * hint and reset states are read from PlayerPrefsControl flags that the code compares against 2 or
 * 0.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using I2.Loc;

public class TwitterAppControl : MonoBehaviour {

	/// <summary>
	/// Set in Awake; other scripts reach this instance through it.
	/// </summary>
	public static TwitterAppControl me;

	public TextMeshProUGUI NameOfDickey;
	public CanvasGroup AppCV;

	public CanvasGroup ContentCV;
	public CanvasGroup PassCodeCV;

	public GameObject PassCodeObject;

	/// <summary>
	/// Set by ContentListUp, so the content texts are filled on the first AppStart and not again on
	/// later opens.
	/// </summary>
	bool contentListUpDone;
	public TextMeshProUGUI IDText;
	public TextMeshProUGUI LoginButtonText;
	public TextMeshProUGUI HintText;
	public TextMeshProUGUI ResetText;

	public TextMeshProUGUI C_IDText;
	public TextMeshProUGUI C_ProfileText;
	public TextMeshProUGUI C_FollowText;
	public TextMeshProUGUI C_TweetText;

	void Awake() {

		me = this;

	}
	
	// Use this for initialization
	void Start () {
	
		// Starts at 0.7 scale so AppStartIE can grow it to 1 while opening; AppStopIE shrinks it
		// back to this same 0.7.
		transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

		// The font asset path is itself a localization entry, so each language loads its own
		// TextMeshPro font through Resources.Load.
		NameOfDickey.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		NameOfDickey.text = EventController_LB.me.nameOfMe;

		IDText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		IDText.text = ScriptLocalization.Get ("LB_TWITTER_ID");

		LoginButtonText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		LoginButtonText.text = ScriptLocalization.Get ("LB_TWITTER_LOGIN");

		HintText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		ResetText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));

	}

	public void AppStart() {

		StartCoroutine ("AppStartIE");

	}

	IEnumerator AppStartIE() {

		// Touch stays blocked for the whole opening: 0.1 s before the panels are set, plus 0.3 s
		// of tweening, about 0.4 s in total.
		GameController.me.UpTouchStack ();

		yield return new WaitForSeconds (0.1f);
		
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;

		UpdateIDText ();

		if (!contentListUpDone) {

			ContentListUp ();

		}
		
		// Only a stored value of 2 shows the content panel; any other value shows the passcode
		// panel instead.
		if (PlayerPrefsControl.me.GetVars("TwitterPassCodeFound") == 2) {
			
			ContentCV.alpha = 1;
			ContentCV.blocksRaycasts = true;
			ContentCV.interactable = true;
			
			PassCodeCV.alpha = 0;
			PassCodeCV.blocksRaycasts = false;
			PassCodeCV.interactable = false;
			
		} else {
			
			ContentCV.alpha = 0;
			ContentCV.blocksRaycasts = false;
			ContentCV.interactable = false;
			
			PassCodeCV.alpha = 1;
			PassCodeCV.blocksRaycasts = true;
			PassCodeCV.interactable = true;
			
			// Resets the passcode panel's scale, because DismissPassCode leaves it grown to 1.3.
			PassCodeObject.transform.localScale = new Vector3(1,1,1);
			
			// Hint and reset texts stay visible only if ShowHint or ShowReset has stored their
			// flags.
			HideHints ();
			
		}		
		
		iTween.ScaleTo (this.gameObject, new Vector3(1,1,1), 0.3f);
		// The fade starts from the current alpha rather than 0, so reopening during a fade-out
		// does not jump; iTween calls AppGroupAlpha by name on every update.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));

		yield return new WaitForSeconds (0.3f);

		// The live screen is marked and touch is released only after the 0.3 s tweens finish, so
		// input resumes once the app is fully shown.
		GameController.me.liveScreen = GameController.LiveScreen.TWITTER;
		
		UnderBarControl.me.ShowBar ();
		
		GameController.me.DownTouchStack ();

	}
	
	public void AppStop() {

		StartCoroutine ("AppStopIE");

	}

	IEnumerator AppStopIE() {
		
		GameController.me.UpTouchStack ();

		// Reverses AppStartIE: scales back to 0.7 over 0.3 s while alpha falls to 0 over 0.2 s.
		iTween.ScaleTo (this.gameObject, iTween.Hash("scale",new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
		
		UnderBarControl.me.HideBar ();
		
		KeyPadControl.me.HidePad ();

		yield return new WaitForSeconds (0.3f);
		
		// The app's raycasts are cut only after the fade; until then the raised touch stack is
		// what holds back input.
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;

		GameController.me.DownTouchStack ();

	}
	
	/// <summary>
	/// Callers must run this with StartCoroutine. The content panel is enabled at once beneath the
	/// passcode panel, which grows to 1.3 and fades over 0.2 s; the passcode panel keeps its
	/// raycasts until the 0.3 s wait ends.
	/// </summary>
	public IEnumerator DismissPassCode() {
		
		GameController.me.UpTouchStack ();
		
		ContentCV.alpha = 1;
		ContentCV.blocksRaycasts = true;
		ContentCV.interactable = true;

		iTween.ScaleTo (PassCodeObject, iTween.Hash("scale",new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", PassCodeCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "PassCodeGroupAlpha"));
		
		UnderBarControl.me.UpdateBarState ();
		
		KeyPadControl.me.HidePad ();
		
		yield return new WaitForSeconds (0.3f);
		
		PassCodeCV.interactable = false;
		PassCodeCV.blocksRaycasts = false;

		GameController.me.DownTouchStack ();
		
	}

	/// <summary>
	/// Called by iTween through the method-name string "onupdate"; renaming it would stop the tween
	/// from changing the group's alpha.
	/// </summary>
	void AppGroupAlpha(float alpha){
		
		AppCV.alpha = alpha;
		
	}

	void PassCodeGroupAlpha(float alpha){
		
		PassCodeCV.alpha = alpha;
		
	}

	void UpdateIDText() {
		
		if (PlayerPrefsControl.me.GetVars("IDFound") == 2) {
		
			// The font tag at the front makes TextMeshPro draw the ID in that named font instead
			// of the localized one.
			IDText.text = "<font=\"Replica6 SDF\">" +  EventController_LB.me.IDOfMe;
			
		} else {
			
			IDText.text = ScriptLocalization.Get ("LB_TWITTER_ID");
			
		}
		
	}

	public void IDButtonClicked() {
		
		if (GameController.me.IsTouchAvailable) {
				
			// The login event starts only while this flag is still 0; the keypad is hidden either
			// way.
			if (PlayerPrefsControl.me.GetVars("SMSForTwitter") == 0) {

				StartCoroutine (EventController_LB.me.TwitterLoginEvent ());

			} 

			KeyPadControl.me.HidePad ();

		}

	}
	
	public void PassCodeButtonClicked() {
		
		if (GameController.me.IsTouchAvailable) {
			
			if (PlayerPrefsControl.me.GetVars("SMSForTwitter") == 0) {

				StartCoroutine (EventController_LB.me.TwitterLoginEvent ());

			} 

			// Same gate as IDButtonClicked, but here the keypad opens for passcode entry.
			KeyPadControl.me.ShowPad ();

		}
		
	}

	public void ShowHint () {
		
		HintText.text = ScriptLocalization.Get ("LB_TWITTER_HINT");
		HintText.enabled = true;
		
		// Storing 2 keeps the hint visible on later opens, because HideHints hides it only while
		// this flag is 0.
		PlayerPrefsControl.me.SetVars("TwitterHintShown", 2);
		
	}
	
	public void ShowReset () {
		
		ResetText.text = ScriptLocalization.Get ("LB_TWITTER_FIND");
		ResetText.enabled = true;
		
		PlayerPrefsControl.me.SetVars("TwitterResetButtonShown", 2);
		
	}

	void HideHints() {
		
		if (PlayerPrefsControl.me.GetVars("TwitterHintShown") == 0) {
			
			HintText.enabled = false;
			
		}
		
		if (PlayerPrefsControl.me.GetVars("TwitterResetButtonShown") == 0) {
			
			ResetText.enabled = false;
			
		}
		
	}

	void ContentListUp() {

		contentListUpDone = true;

		C_IDText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		C_ProfileText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		C_FollowText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		C_TweetText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));

		C_IDText.text = EventController_LB.me.IDOfMe;
		C_ProfileText.text = ScriptLocalization.Get ("LB_TWITTER_CONTENT");

		// Both counts are fixed zeros, each wrapped in a font tag, with four spaces separating the
		// follow and follower parts.
		string follow = "<font=\"Replica6 SDF\">0</font> " + ScriptLocalization.Get ("LB_TWITTER_FOLLOW") + "    <font=\"Replica6 SDF\">0</font> " + ScriptLocalization.Get ("LB_TWITTER_FOLLOWER");

		C_FollowText.text = follow;
		C_TweetText.text = ScriptLocalization.Get ("LB_TWITTER_NOTWEET");

	}

	public void ButtonClickedForAchievement(int num) {
		
		if (GameController.me.IsTouchAvailable) {
			
			// Forwards num with false to the achievement controller, only while touch is
			// available.
			AchievementControl.me.AchievedOrNot (num,false);
			
		}
		
	}

	public void ResetButtonClicked() {

		// Shows a confirmation popup, then waits for its answer in a coroutine.
		AlarmControl.me.PopUpforEnding (ScriptLocalization.Get ("LB_TWITTER_SEND"));
		StartCoroutine("ResetButtonClickedIE");

	}

	IEnumerator ResetButtonClickedIE() {

		GameController.me.UpTouchStack ();

		// Polls every frame until the popup has closed and a button has been recorded: 1 starts
		// the reset SMS event, 2 takes no further action, and each of those branches lowers the
		// touch stack.
		while(AlarmControl.me.IsOn || AlarmControl.me.WhichButtonNoneOkayCancel == 0) {

			yield return null;

		}

		if(AlarmControl.me.WhichButtonNoneOkayCancel == 1) {

			StartCoroutine(EventController_LB.me.TwitterResetSMS());

			GameController.me.DownTouchStack ();

		} else if (AlarmControl.me.WhichButtonNoneOkayCancel == 2)
		{

			GameController.me.DownTouchStack ();

		}

	}

}
