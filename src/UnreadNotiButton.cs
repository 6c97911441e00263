/*
 * Fills one row of a notification list or a save-point list and reacts when that row is tapped.
 * Each Apply method first clears the row through one of two reset helpers, then fills the icons,
 * title, info and date from a to-do, message, call or TimeLine entry. It records the entry's kind
 * in IsCallMessageToDo: 1 for a call, 2 for a message, 3 for a to-do; save rows take their code
 * from the TimeLine, and the reboot row uses 100. ButtonClicked branches on that code: in
 * save-point mode it asks for confirmation and then reboots or loads the stored TimeLine.
 * Otherwise it opens or refocuses the matching app.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class UnreadNotiButton : MonoBehaviour {
	
	public Image PowerIcon;
	public Image SaveIcon;
	public Image ToDoIcon;
	public Image MessageIcon;
	public Image CallIcon;
    public Image RedIcon;
	public TextMeshProUGUI Title;
	public TextMeshProUGUI Info;
	public TextMeshProUGUI MiddleInfo;
	public TextMeshProUGUI DT;
	public Image UnderLineDot;
	/// <summary>
	/// ResetAllElements does not clear this, so ApplyNull and ApplyIcon keep the previous code;
	/// they also make the button non-interactable.
	/// </summary>
	public int IsCallMessageToDo;
	public Button ButtonVar;
	public LayoutElement LE;

	/// <summary>
	/// Stored by ApplySMS so a later click can open that same conversation.
	/// </summary>
	private string nameForNotiBooting;
	private string numberForNotiBooting;
	/// <summary>
	/// Assigned only in ApplyForSave; Loading reads it, so a load needs ApplyForSave to have run on
	/// this row first.
	/// </summary>
	TimeLine savePoint;
	
	void Start () {
		
		Title.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		Info.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		MiddleInfo.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT"));
		// The date uses a separate pixel-font localization key.
		DT.font =Resources.Load<TMP_FontAsset>(ScriptLocalization.Get ("TMP_FONT_PIXEL"));

	}
	
	/// <summary>
	/// Rows are reused, so every Apply call starts here. This clears the text and the kind icons,
	/// restores height 23 and interactability, and left-aligns MiddleInfo; unlike the save variant,
	/// it does not touch the power or save icons.
	/// </summary>
	void ResetAllElements() {

		ToDoIcon.enabled = false;
		MessageIcon.enabled = false;
		CallIcon.enabled = false;
        RedIcon.enabled = false;

		Title.text = string.Empty;
		Title.fontSize = 6;
		Info.text = string.Empty;
		MiddleInfo.text = string.Empty;
		MiddleInfo.alignment = TextAlignmentOptions.Left;
		DT.text = string.Empty;
		UnderLineDot.enabled = false;

		LE.preferredHeight = 23;
		ButtonVar.interactable = true;

	}

	/// <summary>
	/// A centered placeholder row that cannot be clicked.
	/// </summary>
	public void ApplyNull() {
		
		ResetAllElements ();
		
		MiddleInfo.text = ScriptLocalization.Get ("LB_NOTI_NO");
		MiddleInfo.alignment = TextAlignmentOptions.Center;
		ButtonVar.interactable = false;
		
	}
	
	/// <summary>
	/// Header icon row: 1 shows the to-do icon, 2 the message icon, and any other value the call
	/// icon.
	/// </summary>
	public void ApplyIcon(int num) {

		ResetAllElements ();

		if (num == 1) {

			ToDoIcon.enabled = true;

		} else if (num == 2) {

			MessageIcon.enabled = true;

		} else {

			CallIcon.enabled = true;

		}

		ButtonVar.interactable = false;

	}
	
	public void ApplyToDo(ToDo mToDo) {
		
		ResetAllElements ();
		
		// With no content, the title alone goes on the single middle line instead of the title and
		// info lines.
		if (mToDo.Content == string.Empty) {
			
			MiddleInfo.text = mToDo.Title;
			
		} else {
			
			Title.text = mToDo.Title;

			// While the "Fourth" key is 0 (its default), only indexes 8, 10, 11, 13, 14 and 15 are
			// masked with "?". Once it is nonzero, every index from 7 to 15 is masked. For
			// example, index 9 shows its content in the first case and "?" in the second.
			if(PlayerPrefs.GetInt("Fourth",0) == 0) {
				if(mToDo.ToDoIndex == 8 || mToDo.ToDoIndex == 10 || mToDo.ToDoIndex == 11 || mToDo.ToDoIndex == 13 || mToDo.ToDoIndex == 14 || mToDo.ToDoIndex == 15) {
					Info.text = "?";
				} else {
					Info.text = mToDo.Content;
				}
			} else {
				if(mToDo.ToDoIndex >= 7 && mToDo.ToDoIndex <= 15) {
					Info.text = "?";
				} else {
					Info.text = mToDo.Content;
				}
			}
		}
		
		IsCallMessageToDo = 3;
		UnderLineDot.enabled = true;
		
	}
	
	public void ApplySMS(MessageNotiList mSMS) {

		ResetAllElements ();

		nameForNotiBooting = mSMS.Name;
		numberForNotiBooting = mSMS.Number;
		
		// Without a name, the number is shown at size 8 in a pixel font tag instead of the name at
		// size 6.
		if(mSMS.Name == string.Empty) {
			
			Title.text = "<font=\"Pixel Millennium SDF\">" + mSMS.Number;
			Title.fontSize = 8;
			
		} else {
			
			Title.text = mSMS.Name;
			Title.fontSize = 6;
			
		}
		
		// TimeSpan.Days counts whole elapsed days, so anything less than 24 hours old shows a time
		// of day even across midnight. For example, 30 hours gives Days 1, and a date is shown
		// instead.
		if((ClockController.me.GetDateTime() - mSMS.MessageDate).Days == 0){
			
			DT.text = mSMS.MessageDate.ToShortTimeString();
			
		} else {
			
			DT.text = mSMS.MessageDate.ToString ("yyyy-MM-dd");
			
		}
		
		Info.text = mSMS.Content;
		IsCallMessageToDo = 2;
		UnderLineDot.enabled = true;
		
	}
	
	public void ApplyCall(CallNotiList mCall) {

		ResetAllElements ();

		if(mCall.Name == string.Empty) {
			
			Title.text = "<font=\"Pixel Millennium SDF\">" + mCall.Number;
			Title.fontSize = 8;
			
		} else {
			
			Title.text = mCall.Name;
			Title.fontSize = 6;
			
		}
		
		if((ClockController.me.GetDateTime() - mCall.CallDate).Days == 0){
			
			DT.text = mCall.CallDate.ToShortTimeString();
			
		} else {
			
			DT.text = mCall.CallDate.ToString ("yyyy-MM-dd");
			
		}
		
		// Call rows show a fixed localized line, not content from the call entry.
		Info.text = ScriptLocalization.Get ("LB_FIRST_MC");

		IsCallMessageToDo = 1;
		UnderLineDot.enabled = true;
		
	}

	/// <summary>
	/// The save-list reset also hides the power and save icons and centers MiddleInfo.
	/// </summary>
	void ResetAllElementsForSave() {

		PowerIcon.enabled = false;
		SaveIcon.enabled = false;
		ToDoIcon.enabled = false;
		MessageIcon.enabled = false;
		CallIcon.enabled = false;
        RedIcon.enabled = false;

		Title.text = string.Empty;
		Title.fontSize = 6;
		Info.text = string.Empty;
		MiddleInfo.text = string.Empty;
		MiddleInfo.alignment = TextAlignmentOptions.Center;
		DT.text = string.Empty;
		UnderLineDot.enabled = false;
		
		LE.preferredHeight = 23;
		ButtonVar.interactable = true;
		
	}

	public void ApplyNullForSave() {
		
		ResetAllElementsForSave ();
		
		MiddleInfo.text = "No save points";
		
		ButtonVar.interactable = false;
		
	}
	
	public void ApplyIconForSave(int num) {
		
		ResetAllElementsForSave ();
		
		// 1 shows the power icon; any other value shows the save icon.
		if (num == 1) {
			
			PowerIcon.enabled = true;
			
		} else {
			
			SaveIcon.enabled = true;
			
		}
		
		ButtonVar.interactable = false;
		
	}

	public void ApplyRebootForSave() {
		
		ResetAllElementsForSave ();
		
		MiddleInfo.text = ScriptLocalization.Get ("LB_REBOOT");
		
		// Code 100 makes ButtonClicked offer a restart instead of a load.
		IsCallMessageToDo = 100;
		
	}

	public void ApplyForSave(TimeLine TL) {

		ResetAllElementsForSave ();
		
		savePoint = TL;
		// Codes 1 to 4 each select one icon; any other code leaves every icon hidden.
		IsCallMessageToDo = TL.IsCallMessageToDo;
		
		if(IsCallMessageToDo == 1) {
			
			CallIcon.enabled = true;
			
		} else if (IsCallMessageToDo == 2) {
			
			MessageIcon.enabled = true;
			
		} else if (IsCallMessageToDo == 3) {
			
			ToDoIcon.enabled = true;

		} else if (IsCallMessageToDo == 4) {
			
			RedIcon.enabled = true;
			
		}
		
		// Code 4 uses a localized label, and code 3 uses TL.Name even if it is empty. All other
		// codes fall back to the name, or to the number when the name is empty.
		if(IsCallMessageToDo == 4) {
			
			Title.text = ScriptLocalization.Get ("LB_SAVE_REDBUTTON");
			Title.fontSize = 6;
			
		} else if (IsCallMessageToDo == 3) {

			Title.text = TL.Name;
			Title.fontSize = 6;
			
		} else if (TL.Name == string.Empty) {
			
			Title.text = "<font=\"Pixel Millennium SDF\">" + TL.Number;
			Title.fontSize = 8;
			
		} else {
			
			Title.text = TL.Name;
			Title.fontSize = 6;
			
		}
		
		if((ClockController.me.GetDateTime() - TL.SaveDate).Days == 0){
			
			DT.text = TL.SaveDate.ToShortTimeString();
			
		} else {
			
			DT.text = TL.SaveDate.ToString ("yyyy-MM-dd");
			
		}
		
		Info.text = TL.Content;

		UnderLineDot.enabled = true;
		
	}

	public void ButtonClicked() {
		
		if(GameController.me.IsTouchAvailable) {

			// A SavePointStatus of 2 puts the list in save-point mode, so a tap offers a reboot or
			// a load instead of opening an app.
			if(SavePointControl.me.SavePointStatus == 2) {
				
				if(IsCallMessageToDo == 100) {
					
					AlarmControl.me.PopUpforEnding(ScriptLocalization.Get ("LB_ALERT_RESTART"));
					StartCoroutine("RebootIE");
					
				} else if(IsCallMessageToDo == 1 || IsCallMessageToDo == 2 || IsCallMessageToDo == 3 || IsCallMessageToDo == 4) {
					
					AlarmControl.me.PopUpforEnding(ScriptLocalization.Get ("LB_ALERT_LOADING"));
					StartCoroutine("LoadGameIE");
					
				} 
				
			} else if (!GameController.me.IsOnThePhone) {
				
				// From the first screen or the emergency call screen, a tap leads to the passcode
				// screen; on the passcode screen itself, a tap is ignored.
				if(GameController.me.liveScreen == GameController.LiveScreen.FIRST_SCREEN) {
					
					GraphicController.me.FirstToPassClicked();
					
				} else if (GameController.me.liveScreen == GameController.LiveScreen.PASSCODE) {
					
					//Do nothing
					
				} else if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL) {
					
					GraphicController.me.CallToPassClicked();
					
				} else if(IsCallMessageToDo == 1 && GameController.me.liveScreen == GameController.LiveScreen.PHONE) {
					
					//Do nothing
					
				} else if(IsCallMessageToDo == 2 && GameController.me.liveScreen == GameController.LiveScreen.MESSAGE) {
					
					// When the message app is already live, it acts only from the detail view: it
					// returns to the list, then opens the stored conversation.
					if(MessageAppControl.me.liveScreen == MessageAppControl.LiveScreen.MessageDetail) {
						
						MessageAppControl.me.DetailToList();
						MessageAppControl.me.ToDetailFromNoti(nameForNotiBooting,numberForNotiBooting);
						
					}
					
				} else if(IsCallMessageToDo == 3 && GameController.me.liveScreen == GameController.LiveScreen.TODO) {
					
					if(ToDoAppControl.me.liveScreen == ToDoAppControl.LiveScreen.ToDoDetail) {
						
						ToDoAppControl.me.DetailToList();
						
					}
					
				} else {
					
					// If none of the cases above applies, the current app is stopped and the app
					// matching this row's kind is started.
					GraphicController.me.StopCurrentApp();
					
					if(IsCallMessageToDo == 1) {
						
						PhoneAppControl.me.PhoneAppStart();
						
					} else if(IsCallMessageToDo == 2) {
						
						MessageAppControl.me.MessageAppStart();
						MessageAppControl.me.ToDetailFromNoti(nameForNotiBooting,numberForNotiBooting);
						
					} else if(IsCallMessageToDo == 3) {
						
						ToDoAppControl.me.ToDoAppStart();
						
					}
					
				}
				
				// Every branch outside save-point mode ends here, including the ones that do
				// nothing.
				TimeLineControl.me.UpButtonClicked(true);
				
			}
			
		}
		
	}
	
	IEnumerator RebootIE() {
		
		// Waits frame by frame until the popup has closed and a button choice exists.
		while(AlarmControl.me.IsOn || AlarmControl.me.WhichButtonNoneOkayCancel == 0) {
			
			yield return null;
			
		}
		
		if(AlarmControl.me.WhichButtonNoneOkayCancel == 1) {
			

			EndingControl.me.EndingStop ();
			
		} else if (AlarmControl.me.WhichButtonNoneOkayCancel == 2) {
			
			//Do Nothing;
			
		}
		
	}
	
	IEnumerator LoadGameIE() {
		
		while(AlarmControl.me.IsOn || AlarmControl.me.WhichButtonNoneOkayCancel == 0) {
			
			yield return null;
			
		}
		
		if(AlarmControl.me.WhichButtonNoneOkayCancel == 1) {
			
			// The saved state is restored before EndingStopForLoading runs.
			Loading ();
			EndingControl.me.EndingStopForLoading ();
			
		} else if (AlarmControl.me.WhichButtonNoneOkayCancel == 2) {
			
			//Do Nothing;
			
		}
		
	}
	
	/// <summary>
	/// Sets the clock to the save date and replaces the phone, message and to-do lists and the
	/// variable dictionary with those held by savePoint.
	/// </summary>
	void Loading () {

		ClockController.me.SetDateTime (savePoint.SaveDate);
		PhoneAppControl.me.HistoryList = savePoint.CallHistoryListForTL;
		MessageAppControl.me.HistoryList = savePoint.MessageHistoryListForTL;
		ToDoAppControl.me.TodoList = savePoint.ToDoHistoryListForTL;
		PlayerPrefsControl.me.dictionaryVariables = savePoint.VariablesForTL;

	} 
	
}
