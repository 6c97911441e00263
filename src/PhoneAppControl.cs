/*
 * Runs an in-game phone app covering dialling, outgoing and incoming calls, a call timer and a
 * call history list. Calls move through coroutines started by name: outgoing goes
 * CallToConnecting, HookOffLater, then Answered or ConnectingToCall, and incoming goes Incoming,
 * IncomingIE, then Answered or DeclineLater. Both paths record the call through CallListUp, which
 * stores RSM, answeredBool and EventNum in HistoryList and refreshes the row objects. The number
 * in InputText is the shared state that story checks compare against, and GameController's touch
 * stack is raised and lowered around each animated step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PhoneAppControl : MonoBehaviour {

	/// <summary>
	/// Single instance, assigned in Awake, through which other objects reach the phone.
	/// </summary>
	public static PhoneAppControl me;

	public enum LiveScreen {DialScreen, HistoryScreen};

	public CanvasGroup AppCV, DialCV, HistoryCV;

    [HideInInspector]
    public LiveScreen liveScreen;

	/// <summary>
	/// True while a call is connected; ConnectingToCall and AppStop use it to close the chat popup,
	/// and it is cleared when a call ends.
	/// </summary>
	public bool answered;    

	/// <summary>
	/// Calls kept in sorted order; created in Awake rather than Start so it exists as soon as the
	/// object wakes.
	/// </summary>
	public List<CallHistory> HistoryList;
	public GameObject ListPrefab;
	public Transform ParentOfList;
	/// <summary>
	/// Row objects shown for HistoryList, matched to entries by index; ListUp keeps both lists the
	/// same length.
	/// </summary>
	List<GameObject> madeList;

	public Text InputText;
	public TMPro.TextMeshProUGUI ConnectingText;
	public Text TimeText;
	public Button HookOffButton, DeleteButton, HookOffIncomingButton, DialIncomingButton;
	public CanvasGroup DialPadCG;
	public TMPro.TextMeshProUGUI NameText;

	/// <summary>
	/// Value stored with each history entry: 2 is set for an outgoing call, 1 for an incoming one,
	/// and 3 after DeclineLater or when CallIncome records a call directly.
	/// </summary>
	int RSM;
	/// <summary>
	/// Whether the current call was answered; reset at each call start and written into the history
	/// entry.
	/// </summary>
	bool answeredBool;
	/// <summary>
	/// Event number stored with the history entry; CallListUp recomputes it from the number before
	/// storing.
	/// </summary>
	int EventNum;

	void Awake(){
		me = this;
		HistoryList = new List<CallHistory>();
	}

	void Start () {
		liveScreen = LiveScreen.DialScreen;
		// The font asset path comes from the localization table, so each language can swap the
		// TextMeshPro font.
		ConnectingText.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
		NameText.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
		// Starts shrunk to 0.7 so AppStart can grow it to full size; AppStop shrinks it back to
		// the same value.
		gameObject.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
		madeList = new List<GameObject>();
		ResetTextAndButtons ();
	}

	public void PhoneAppStart(){
		// While the ending flag is 1 the current screen is left as is, so a call already on screen
		// is not reset.
		if(PlayerPrefsControl.me.GetVars("ManIsOnThePhoneForEnding") != 1){
			HistoryToDial();
		}
		// Started by name, matching the StartCoroutine/StopCoroutine string convention used
		// throughout.
		StartCoroutine("AppStart");
        TimeLineControl.me.CList.Clear();
        MainAppsControl.me.AddNewMessage(0, 1);
	}

	IEnumerator AppStart(){
		// Touch is held off through the 0.1 s delay and the 0.3 s scale and fade.
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
		iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
		// iTween calls AppGroupAlpha by name on each update with the tweened value, moving from
		// the current alpha to 1 over 0.3 s.
		iTween.ValueTo (gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
		yield return new WaitForSeconds(0.3f);
		if (PlayerPrefsControl.me.GetVars("ManIsOnThePhoneForEnding") == 1) {
			ChattingControl.me.PopUpStart ();
		}
		// Setting PHONE here releases the wait loops in CallToConnecting and IncomingIE, which do
		// nothing until the app is fully open on the dial screen.
		GameController.me.liveScreen = GameController.LiveScreen.PHONE;
		GameController.me.DownTouchStack();
        liveScreen = LiveScreen.DialScreen;
        UnderBarControl.me.ShowBar();
	}

	public void PhoneAppStop(){
		StartCoroutine ("AppStop");
	}

	IEnumerator AppStop(){
		GameController.me.UpTouchStack();
		// Closes the chat popup only if a call is connected.
		if (answered) {
			ChattingControl.me.PopUpStop ();
		}
		iTween.ScaleTo (gameObject, iTween.Hash(new object[]{"scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f,
			"easetype", iTween.EaseType.easeInOutSine}));
		// The 0.2 s fade ends before the 0.3 s wait, so the group is fully hidden before it stops
		// taking input.
		iTween.ValueTo (gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
        UnderBarControl.me.HideBar();
		yield return new WaitForSeconds(0.3f);
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;

		// Same ending-flag rule as PhoneAppStart: while it is 1, the call display survives closing
		// the app.
		if(PlayerPrefsControl.me.GetVars("ManIsOnThePhoneForEnding") != 1){
			ResetTextAndButtons();
		}
		GameController.me.DownTouchStack();
	}

	/// <summary>
	/// Swaps panels by setting alpha, interactable and blocksRaycasts together so the hidden panel
	/// cannot catch touches; switching also cancels any call in progress through
	/// ResetTextAndButtons.
	/// </summary>
	public void DialToHistory(){
		DialCV.alpha = 0f;
		DialCV.interactable = false;
		DialCV.blocksRaycasts = false;
		HistoryCV.alpha = 1f;
		HistoryCV.interactable = true;
		HistoryCV.blocksRaycasts = true;
		liveScreen = LiveScreen.HistoryScreen;
		ResetTextAndButtons();
		// Rows are refreshed only on entering the history screen and when a call is recorded.
		ListUp();
	}

	public void HistoryToDial(){
		DialCV.alpha = 1f;
		DialCV.interactable = true;
		DialCV.blocksRaycasts = true;
		HistoryCV.alpha = 0f;
		HistoryCV.interactable = false;
		HistoryCV.blocksRaycasts = false;
		liveScreen = LiveScreen.DialScreen;
		ResetTextAndButtons();
	}

	void AppGroupAlpha(float alpha){
		AppCV.alpha = alpha;
	}

	/// <summary>
	/// Example: with 3 rows and 2 entries, rows 0 and 1 get new data through
	/// SendMessage("CallInfo") and row 2 is destroyed; with 0 rows and 2 entries, two prefab copies
	/// are created under ParentOfList.
	/// </summary>
	public void ListUp(){
		int listedCount = 0;
		for(int i=0; i<HistoryList.Count; i++){
			if(madeList.Count > i){
				madeList[i].SendMessage("CallInfo", HistoryList[i]);
			}else{
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentOfList);
				// Parenting can change the row's scale, so it is set back to 1.
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("CallInfo", HistoryList[i]);
			}
			listedCount++;
		}
		if(madeList.Count > listedCount){
			// Removes from the end so the indexes still to be visited stay valid.
			for(int i= madeList.Count-1; i>listedCount-1; i--){
				Destroy(madeList[i]);
				madeList.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Destroys every row and empties madeList, so the next ListUp builds all rows again from the
	/// prefab.
	/// </summary>
	public void ResetAllPrepabs(){
		for(int i=0; i<madeList.Count; i++){
			Destroy(madeList[i]);
		}
		madeList.Clear();
	}

	public void ResetTextAndButtons(){
		// StopCoroutine with a string only stops coroutines started with the same string, which is
		// why every call step is started by name; this cancels ringing, the call timer and
		// auto-decline before the display is cleared.
		StopCoroutine("CallToConnecting");
		StopCoroutine("HookOffLater");
		StopCoroutine("Answered");
		StopCoroutine("ConnectingToCall");
		StopCoroutine("IncomingIE");
		StopCoroutine("DeclineLater");
		StopCoroutine("Answered");
		StopCoroutine("DeclineLater");
		InputText.text = string.Empty;
		NameText.text = string.Empty;
		HookOffButton.gameObject.SetActive(false);
		HookOffIncomingButton.interactable = false;
		DialIncomingButton.interactable = false;
		ConnectingText.enabled = false;
		// Idle state: empty number and name, call controls off, timer hidden at 00:00, dial pad
		// shown and usable.
		TimeText.text = "00:00";
		TimeText.enabled = false;
		DeleteButton.interactable = true;
		DialPadCG.interactable = true;
		DialPadCG.blocksRaycasts = true;
		DialPadCG.alpha = 1f;
	}

	public void CallButtonClicked(){
		// Dialling is ignored when the number is empty or while HeWillCallAgain is set.
		if(GameController.me.IsTouchAvailable && !GameController.me.HeWillCallAgain && InputText.text.Length > 0){
			StartCoroutine("CallToConnecting");
		}
	}

	IEnumerator CallToConnecting(){
		MusicAppControl.me.PauseBGM();
		GameController.me.UpTouchStack();
		// IsOnThePhone stays true until ConnectingToCall or DeclineLater clears it.
		GameController.me.IsOnThePhone = true;
		// Polls every frame, so a call started from CallFromContact waits until AppStart has
		// finished and the dial screen is shown.
		while(GameController.me.liveScreen != GameController.LiveScreen.PHONE || liveScreen != LiveScreen.DialScreen){
			yield return null;
		}
		// Marks the entry as outgoing and not yet answered; EventNum starts at 0.
		RSM = 2;
		answeredBool = false;
		EventNum = 0;
		// PadGroupAlpha receives the tweened value; the pad stops taking input only after the 0.3
		// s fade.
		iTween.ValueTo (gameObject, iTween.Hash("from", DialPadCG.alpha, "to", 0f, "time", 0.3f, "onupdate", "PadGroupAlpha"));
        UnderBarControl.me.HideBar();
		yield return new WaitForSeconds(0.3f);
		DialPadCG.interactable = false;
		DialPadCG.blocksRaycasts = false;
		DeleteButton.interactable = false;
		HookOffButton.gameObject.SetActive(true);
		ConnectingText.text = I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_CON");
		ConnectingText.enabled = true;
		yield return new WaitForSeconds(0.1f);
		GameController.me.DownTouchStack();
		PlayCallingSFX();
		// The call rings for 5 s before HookOffLater decides whether anyone answers.
		yield return new WaitForSeconds (5f);
		StartCoroutine("HookOffLater");
	}

	/// <summary>
	/// Checks the dialled number against story conditions in order. The first match sets its flag,
	/// starts the matching story coroutine and starts Answered for the timer; otherwise the
	/// not-available text shows for 1 s and the call ends through ConnectingToCall.
	/// </summary>
	IEnumerator HookOffLater(){
		GameController.me.UpTouchStack();
		ResetSFX();
		bool handled = false;
		// Checked first; handled keeps the later checks from running once this branch matches. If
		// the number matches but the flag is neither 0 nor 4, the chain below still runs.
		if(PlayerPrefsControl.me.GetVars("FirstCallFromMother") == 0 || PlayerPrefsControl.me.GetVars("FirstCallFromMother") == 4){
			if(InputText.text == EventController_LB.me.numberOfMother){
				// Saves stats and adds a sorted outgoing save entry before the ending coroutine
				// starts, as two later branches also do.
				SavePointControl.me.TempSaveStats();
				SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfMother, EventController_LB.me.numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_SAVE_BOUTGOING"), 1));
				SavePointControl.me.SaveList.Sort();
				PlayerPrefsControl.me.SetVars("FirstCallFromMother", 2);
				StartCoroutine(EventController_LB.me.Ending2());
				StartCoroutine("Answered");
				handled = true;
			}
		}
		if(!handled){
			// Each branch needs its flags in the stated state as well as the number, and the flag
			// it sets stops the same branch from matching on a later dial, e.g. FatherCall moves
			// from 0 to 2.
			if(PlayerPrefsControl.me.GetVars("FatherFirstSMS") == 2 && PlayerPrefsControl.me.GetVars("FatherCall") == 0 && InputText.text == EventController_LB.me.numberOfFather){
				PlayerPrefsControl.me.SetVars("FatherCall", 2);
				StartCoroutine(EventController_LB.me.CallToFather());
				StartCoroutine("Answered");
			}else if(PlayerPrefsControl.me.GetVars("TerrorEvidence") != 0 && PlayerPrefsControl.me.GetVars("WhatIsNumber") == 1 && InputText.text == EventController_LB.me.numberOfHarajuku){
				SavePointControl.me.TempSaveStats();
				SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfHarajuku, EventController_LB.me.numberOfHarajuku, I2.Loc.ScriptLocalization.Get ("LB_SAVE_BOUTGOING"), 1));
				SavePointControl.me.SaveList.Sort();
				StartCoroutine(EventController_LB.me.Ending3());
				StartCoroutine("Answered");
			}else if(PlayerPrefsControl.me.GetVars("WhatIsGathering") == 2 && PlayerPrefsControl.me.GetVars("GatheringCallToFriends") == 0 && (InputText.text == EventController_LB.me.numberOfMarge || InputText.text == EventController_LB.me.numberOfFreddie || InputText.text == EventController_LB.me.numberOfMeredith)){
				PlayerPrefsControl.me.SetVars("GatheringCallToFriends", 1);
				StartCoroutine(EventController_LB.me.CallToFriendsBeforeGathering());
				StartCoroutine("Answered");
			}else if(InputText.text == EventController_LB.me.numberOfReporter){
				SavePointControl.me.TempSaveStats();
				SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfReporter, EventController_LB.me.numberOfReporter, I2.Loc.ScriptLocalization.Get ("LB_SAVE_BOUTGOING"), 1));
				SavePointControl.me.SaveList.Sort();
				StartCoroutine(EventController_LB.me.Ending4());
				StartCoroutine("Answered");
			}else if((InputText.text == "112" ||	InputText.text == "911" || InputText.text == "119" || InputText.text == "999" || InputText.text == "110" || InputText.text == "190") && PlayerPrefsControl.me.GetVars("EmergencyCall") == 0){
				PlayerPrefsControl.me.SetVars("EmergencyCall", 1);
				StartCoroutine(EventController_LB.me.Emergency());
				StartCoroutine("Answered");
			}else if(InputText.text == "7664" && PlayerPrefsControl.me.GetVars("DeveloperCall") == 0 && MainAppsControl.me.EndAllBackImage.enabled){
				PlayerPrefsControl.me.SetVars("DeveloperCall", 1);
				StartCoroutine(EventController_LB.me.Developer());
				StartCoroutine("Answered");
			}else{
				ConnectingText.text = I2.Loc.ScriptLocalization.Get("LB_CALL_NA");				
				yield return new WaitForSeconds (1f);
				StartCoroutine("ConnectingToCall");
			}
		}
		// Runs after every branch, including after the 1 s wait in the unmatched case.
		GameController.me.DownTouchStack();
	}
	
	/// <summary>
	/// Answered disables the hang-up button, so the player can hang up only after this enables it
	/// again; it also plays the hook-off sound.
	/// </summary>
	public void HookOffButtonEnable(){
		HookOffButton.interactable = true;
		PlayHookOffSFX();
	}

	/// <summary>
	/// Stops the outgoing-call coroutines and the timer, then records and closes the call in
	/// ConnectingToCall.
	/// </summary>
	public void HookOffButtonClicked(bool isFromCode = false){
		if(GameController.me.IsTouchAvailable){
			ResetSFX();
			StopCoroutine("CallToConnecting");
			StopCoroutine("HookOffLater");
			StopCoroutine("Answered");
			StartCoroutine("ConnectingToCall");
		}
	}

	/// <summary>
	/// Ends an outgoing or answered call: records it, hides the call controls, restores the dial
	/// pad and underbar, closes the chat popup if connected, then clears IsOnThePhone and resumes
	/// music.
	/// </summary>
	IEnumerator ConnectingToCall(){
		GameController.me.UpTouchStack();
		// Recorded before the display is reset, so the entry gets the current number, name and
		// timer text.
		CallListUp();
		HookOffButton.gameObject.SetActive(false);
		ConnectingText.enabled = false;
		TimeText.enabled = false;
		yield return new WaitForSeconds(0.1f);
		DeleteButton.interactable = true;
		DialPadCG.interactable = true;
		DialPadCG.blocksRaycasts = true;
		iTween.ValueTo (gameObject, iTween.Hash("from", DialPadCG.alpha, "to", 1f, "time", 0.3f, "onupdate", "PadGroupAlpha"));
		if(answered){
			answered = false;
			ChattingControl.me.PopUpStop ();
		}
        UnderBarControl.me.ShowBar();
		yield return new WaitForSeconds(0.3f);
		GameController.me.DownTouchStack();
		GameController.me.IsOnThePhone = false;
		MusicAppControl.me.ResumeBGM();
	}

	/// <summary>
	/// Fills name and number from whichever is given: a name alone looks up the number in contacts,
	/// a number alone looks up the name, and anything else uses both as passed.
	/// </summary>
	public void Incoming(string mName, string mNumber, int mEventNum){
		GameController.me.UpTouchStack();
		GameController.me.IsOnThePhone = true;
		LawPadControl.me.HidePad();
		AchievementControl.me.OffWidget();
		// Example: ("", "123") sets InputText to "123" and NameText to the contact with that
		// number, or empty if there is none.
		if(mName != string.Empty && mNumber == string.Empty){
			NameText.text = mName;
			ChangeNumText();
		}else if(mName == string.Empty && mNumber != string.Empty){
			InputText.text = mNumber;
			ChangeNameText();
		}else{
			NameText.text = mName;
			InputText.text = mNumber;
		}
		// Marks an incoming, not yet answered call before ringing starts.
		RSM = 1;
		answeredBool = false;
		EventNum = mEventNum;
		StartCoroutine("IncomingIE");
		GameController.me.DownTouchStack();
	}

    IEnumerator IncomingIE()
    {
        MusicAppControl.me.PauseBGM();
        // Waits, as CallToConnecting does, until the app is open on the dial screen.
        while (GameController.me.liveScreen != GameController.LiveScreen.PHONE || liveScreen != LiveScreen.DialScreen)
        {
            yield return null;
        }
        GameController.me.UpTouchStack();
        // Shake, bell and pad fade start together; the answer and decline buttons become active
        // only after the 0.3 s fade.
        CameraController.me.shake = 1f;
        PlayIncomingBell();
        iTween.ValueTo(gameObject, iTween.Hash("from", DialPadCG.alpha, "to", 0f, "time", 0.3f, "onupdate", "PadGroupAlpha"));
        UnderBarControl.me.HideBar();
        yield return new WaitForSeconds(0.3f);
        DialPadCG.interactable = false;
        DialPadCG.blocksRaycasts = false;
        DeleteButton.interactable = false;
        HookOffIncomingButton.interactable = true;
        DialIncomingButton.interactable = true;
        ConnectingText.text = I2.Loc.ScriptLocalization.Get("LB_CALL_IC");
        ConnectingText.enabled = true;
        GameController.me.DownTouchStack();
        // After 13 s without an answer, the call is declined automatically.
        yield return new WaitForSeconds(13f);
        StartCoroutine("DeclineLater");
    }

    /// <summary>
    /// Ends an unanswered incoming call: each story flag at 1 whose caller number matches becomes
    /// 3, the call is recorded, the decline text shows for 1 s, then the dial pad is restored.
    /// </summary>
    IEnumerator DeclineLater(){
		GameController.me.UpTouchStack();
		ResetSFX();
		// These flags are 1 while the call rings; AnswerIncomingButtonClicked moves the same flags
		// to 2 instead.
		if(PlayerPrefsControl.me.GetVars("FirstCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("FirstCallFromMan", 3);
		}
		if(PlayerPrefsControl.me.GetVars("SecondCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("SecondCallFromMan", 3);
		}
		if(PlayerPrefsControl.me.GetVars("FirstCallFromMother") == 1 && InputText.text == EventController_LB.me.numberOfMother){
			PlayerPrefsControl.me.SetVars("FirstCallFromMother", 3);
		}
		if(PlayerPrefsControl.me.GetVars("EndingCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("EndingCallFromMan", 3);
		}
		if(PlayerPrefsControl.me.GetVars("MargeFirstCall") == 1 && InputText.text == EventController_LB.me.numberOfMarge){
			PlayerPrefsControl.me.SetVars("MargeFirstCall", 3);
		}
		if(PlayerPrefsControl.me.GetVars("MargeCautionManCall") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("MargeCautionManCall", 3);
		}
		if(PlayerPrefsControl.me.GetVars("Ending3CallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("Ending3CallFromMan", 3);
		}
		if(PlayerPrefsControl.me.GetVars("GatheringCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("GatheringCallFromMan", 3);
		}
		if(PlayerPrefsControl.me.GetVars("Ending4CallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("Ending4CallFromMan", 3);	
		}
		if(PlayerPrefsControl.me.GetVars("EndingAllFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("EndingAllFromMan", 3);
		}
		if(PlayerPrefsControl.me.GetVars("EndingCallFromManForButton") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("EndingCallFromManForButton", 3);
		}
		if(PlayerPrefsControl.me.GetVars("FastManCall") == 1 && InputText.text == EventController_LB.me.numberOfMan){
			PlayerPrefsControl.me.SetVars("FastManCall", 3);
		}
		// The entry is stored with RSM 3 and answeredBool false.
		RSM = 3;
		CallListUp();
		ConnectingText.text = I2.Loc.ScriptLocalization.Get("LB_EMERGENCY_DEC");
		yield return new WaitForSeconds (1f);
		HookOffIncomingButton.interactable = false;
		DialIncomingButton.interactable = false;
		ConnectingText.enabled = false;
		TimeText.enabled = false;
		NameText.text = string.Empty;
		InputText.text = string.Empty;
		DeleteButton.interactable = true;
		DialPadCG.interactable = true;
		DialPadCG.blocksRaycasts = true;
		iTween.ValueTo (gameObject, iTween.Hash("from", DialPadCG.alpha, "to", 1f, "time", 0.3f, "onupdate", "PadGroupAlpha"));
		answered = false;
        UnderBarControl.me.ShowBar();
		yield return new WaitForSeconds(0.3f);
		GameController.me.DownTouchStack();
		GameController.me.IsOnThePhone = false;
		MusicAppControl.me.ResumeBGM();
	}
	
	/// <summary>
	/// Stops ringing, auto-decline and any timer, then starts DeclineLater afresh so the decline
	/// path runs once from its start.
	/// </summary>
	public void HookOffIncomingButtonClicked(){
		if(GameController.me.IsTouchAvailable){
			StopCoroutine("IncomingIE");
			StopCoroutine("DeclineLater");
			StopCoroutine("Answered");
			StartCoroutine("DeclineLater");
		}
	}

	/// <summary>
	/// Stops ringing and auto-decline, moves matching flags from 1 to 2, then starts the timer; the
	/// call stays up until HookOffButtonClicked records it.
	/// </summary>
	public void AnswerIncomingButtonClicked(){
		if(GameController.me.IsTouchAvailable){
			StopCoroutine("IncomingIE");
			StopCoroutine("DeclineLater");
			ResetSFX();
			if(PlayerPrefsControl.me.GetVars("FirstCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("FirstCallFromMan", 2);
			}
			if(PlayerPrefsControl.me.GetVars("SecondCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("SecondCallFromMan", 2);
			}
			if(PlayerPrefsControl.me.GetVars("FirstCallFromMother") == 1 && InputText.text == EventController_LB.me.numberOfMother){
				PlayerPrefsControl.me.SetVars("FirstCallFromMother", 2);
			}
			if(PlayerPrefsControl.me.GetVars("EndingCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("EndingCallFromMan", 2);
			}
			if(PlayerPrefsControl.me.GetVars("MargeFirstCall") == 1 && InputText.text == EventController_LB.me.numberOfMarge){
				PlayerPrefsControl.me.SetVars("MargeFirstCall", 2);
			}
			if(PlayerPrefsControl.me.GetVars("MargeCautionManCall") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("MargeCautionManCall", 2);
			}
			if(PlayerPrefsControl.me.GetVars("Ending3CallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("Ending3CallFromMan", 2);
			}
			if(PlayerPrefsControl.me.GetVars("GatheringCallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("GatheringCallFromMan", 2);
			}
			if(PlayerPrefsControl.me.GetVars("Ending4CallFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("Ending4CallFromMan", 2);	
			}
			if(PlayerPrefsControl.me.GetVars("EndingAllFromMan") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("EndingAllFromMan", 2);
			}
			if(PlayerPrefsControl.me.GetVars("EndingCallFromManForButton") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("EndingCallFromManForButton", 2);
			}
			if(PlayerPrefsControl.me.GetVars("FastManCall") == 1 && InputText.text == EventController_LB.me.numberOfMan){
				PlayerPrefsControl.me.SetVars("FastManCall", 2);
			}
			StartCoroutine("Answered");
		}
	}

	/// <summary>
	/// Connected-call display and timer; it loops until stopped by name from ResetTextAndButtons or
	/// a hang-up or decline method.
	/// </summary>
	IEnumerator Answered(){
		answeredBool = true;
		answered = true;
		HookOffButton.gameObject.SetActive(true);
		// The hang-up button is shown but stays disabled until HookOffButtonEnable.
		HookOffButton.interactable = false;
		DialIncomingButton.interactable = false;
		HookOffIncomingButton.interactable = false;
		ConnectingText.enabled = false;
		TimeText.enabled = true;
		TimeText.text = "00:00";
		PlayNoiseSFX();
		int seconds = 0, minutes = 0, hours = 0;
		// Ticks once per second, and seconds roll into minutes at 60. Example: after 75 ticks
		// seconds is 15 and minutes is 1, shown as "01:15".
		for (;;) {
			yield return new WaitForSeconds (1);
			seconds++;
			if (seconds == 60) {
				seconds = 0;
				minutes++;
			}
			if (minutes == 60) {
				minutes = 0;
				hours++;
			}
			TimeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}
	}
	
	/// <summary>
	/// Adds the current call to HistoryList with RSM, answeredBool and an event number taken from
	/// the dialled number, sorts by CallHistory's own ordering, then refreshes the rows.
	/// </summary>
	void CallListUp(){
		// Replaces any EventNum set earlier, including one passed to Incoming; numbers not in this
		// list store 0.
		if(InputText.text == EventController_LB.me.numberOfMarge){
			EventNum = 5;
		}else if(InputText.text == EventController_LB.me.numberOfMother){
			EventNum = 3;
		}else if(InputText.text == EventController_LB.me.numberOfFather){
			EventNum = 4;
		}else{
			EventNum = 0;
		}
		HistoryList.Add(new CallHistory(NameText.text, InputText.text, ClockController.me.GetDateTime(), RSM, TimeText.text,
			answeredBool, EventNum));
		HistoryList.Sort();
		ListUp();
	}

	/// <summary>
	/// Keypad codes 11 and 22 append "#" and "*"; any other value is appended as its decimal text,
	/// e.g. 7 gives "7".
	/// </summary>
	public void CallNumInput(int num){
		if(GameController.me.IsTouchAvailable){
			PlayNumSFX();
			if(num == 11){
				InputText.text = InputText.text + "#";
			}else if(num == 22){
				InputText.text = InputText.text + "*";
			}else{
				InputText.text = InputText.text + num;
			}
			// The name is looked up again after each key, so it appears once the number exactly
			// matches a contact.
			ChangeNameText();
		}
	}

	public void DeleteText(){
		if(GameController.me.IsTouchAvailable && InputText.text.Length > 0){
			// Removes the last character; the length check leaves an empty number untouched.
			InputText.text = InputText.text.Substring(0, InputText.text.Length-1);
			ChangeNameText();
		}
	}

	void ChangeNameText(){
		// Exact text match on PhoneNum; no match clears the name.
		Contact contact= ContactListControl.me.ContactList.Find(x=>x.PhoneNum == InputText.text);
		if(contact == null){
			NameText.text = string.Empty;
		}else{
			NameText.text = contact.Name;
		}
	}
	
	void ChangeNumText(){
		// Reverse lookup by exact name; no match clears the number.
		Contact contact= ContactListControl.me.ContactList.Find(x=>x.Name == NameText.text);
		if(contact == null){
			InputText.text = string.Empty;
		}else{
			InputText.text = contact.PhoneNum;
		}
	}

	void PadGroupAlpha(float alpha){
		DialPadCG.alpha = alpha;
	}

        
	/// <summary>
	/// Closes the current app, opens the phone and dials at once; CallToConnecting waits until the
	/// app is on screen. While the ending flag is 1, nothing is dialled.
	/// </summary>
	public void CallFromContact(string mName, string mNumber){
		GraphicController.me.StopCurrentApp();
		PhoneAppStart();
		if(PlayerPrefsControl.me.GetVars("ManIsOnThePhoneForEnding") != 1){
			InputText.text = mNumber;
			NameText.text = mName;
		    StartCoroutine("CallToConnecting");
		}
	}

	/// <summary>
	/// Routes an incoming call by current screen: inside the phone app it rings at once after
	/// leaving the history screen; on the emergency-call, first or passcode screens it is only
	/// recorded as an unanswered entry with RSM 3 plus a notification; on any other screen the
	/// phone app is opened first.
	/// </summary>
	public void CallIncome(string mName, string mNumber, int mEventNum = 0){
		if(GameController.me.liveScreen == GameController.LiveScreen.PHONE){
			if(liveScreen == LiveScreen.HistoryScreen){
				HistoryToDial();
			}
			Incoming(mName, mNumber, mEventNum);
		}else if(GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL || GameController.me.liveScreen == GameController.LiveScreen.FIRST_SCREEN || GameController.me.liveScreen == GameController.LiveScreen.PASSCODE){
			HistoryList.Add(new CallHistory(mName, mNumber, ClockController.me.GetDateTime(), 3, "00:00",
				false, mEventNum));
			HistoryList.Sort();
			ListUp();
			NotificationController.me.PhoneInput(mName, mNumber);
		}else{
			GraphicController.me.StopCurrentApp();
			PhoneAppStart();
			Incoming(mName, mNumber, mEventNum);
		}
	}

	/// <summary>
	/// Stops playback and restores looping and full volume, since PlayNoiseSFX lowers the volume to
	/// 0.5 and looping clips are started with Play.
	/// </summary>
	public void ResetSFX(){
		if(source.isPlaying){
			source.Stop();
		}
		source.loop = true;
		source.volume = 1f;
	}
	
	/// <summary>
	/// Each sound plays only while the SFX setting is 1; keypad tones use PlayOneShot at 0.05
	/// volume, so they do not replace the source clip.
	/// </summary>
	void PlayNumSFX(){
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.PlayOneShot(NumSFX, 0.05f);
        }
	}
	
	void PlayCallingSFX(){
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.PlayOneShot(CallingSFX);
        }
	}
	
	/// <summary>
	/// Plays on the source at half volume as the connected-call sound until ResetSFX stops it.
	/// </summary>
	public void PlayNoiseSFX(){
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.clip = NoiseSFX;
            source.volume = 0.5f;
            source.Play();
        }
	}
	
	void PlayHookOffSFX(){
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.clip = HookOffSFX;
            source.Play();
        }
	}

	void PlayIncomingBell(){
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.clip = IncomingBell;
            source.Play();
        }
	}

	/// <summary>
	/// Clips played through the single AudioSource below; clips started with Play share it, so
	/// starting one replaces another.
	/// </summary>
	public AudioClip NumSFX, CallingSFX, HookOffSFX, NoiseSFX, IncomingBell;
	public AudioSource source;
}
