/*
 * Runs the settings screen of the in-game phone as a singleton. AppStart fades and scales the
 * screen in, fills its labels once and syncs its toggles from stored values; AppStop reverses
 * this. MenusToDetail and DetailToMenus slide between the menu list and one of three detail
 * panels. Each animation coroutine calls GameController.me.UpTouchStack at its start and
 * DownTouchStack at its end. Toggle clicks write values back through PlayerPrefsControl. Language
 * changes and the reset wait on an AlarmControl confirmation before restarting the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class SettingsControl : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the live instance; if several instances awake, the
	/// last one wins.
	/// </summary>
	public static SettingsControl me;

	/// <summary>
	/// The whole screen's group: AppGroupAlpha animates its alpha, and interactable and
	/// blocksRaycasts turn its input on and off.
	/// </summary>
	public CanvasGroup AppCV;
	/// <summary>
	/// The three detail panels, picked by the numbers 1, 2 and 3 passed to MenusToDetail;
	/// ResetDetails hides all of them together.
	/// </summary>
	public CanvasGroup DetailCV;
	public CanvasGroup Detail2CV;
	public CanvasGroup Detail3CV;

	public TextMeshProUGUI Title1Text;
	public TextMeshProUGUI FlightText;
	public TextMeshProUGUI GPSText;
	public TextMeshProUGUI BluetoothText;
	public TextMeshProUGUI PrivacyText;
	public TextMeshProUGUI Title2Text;
	public TextMeshProUGUI LanguageText;
	public TextMeshProUGUI SFXText;
	public TextMeshProUGUI VibText;
	public TextMeshProUGUI ResetText;
	public TextMeshProUGUI LanguageTitleText;
	public TextMeshProUGUI EnglishText;
	public TextMeshProUGUI ItalianText;
	public TextMeshProUGUI JapaneseText;
	public TextMeshProUGUI ChineseText;
	public TextMeshProUGUI KoreanText;
	public TextMeshProUGUI SpanishText;
	public TextMeshProUGUI TurkishText;
	public TextMeshProUGUI PolishText;
	public TextMeshProUGUI RussianText;
	public TextMeshProUGUI GermanText;
	public TextMeshProUGUI FrenchText;
	public TextMeshProUGUI PortugueseText;
	public TextMeshProUGUI WarningText;
	public TextMeshProUGUI PrivacyTitleText;
	public TextMeshProUGUI PrivacyContentText;
	public TextMeshProUGUI BluetoothTitleText;
	public TextMeshProUGUI BluetoothContentText;
	public TextMeshProUGUI DeviceTitleText;
	public TextMeshProUGUI DeviceNameText;
	public TextMeshProUGUI DeviceConnectedText;

	/// <summary>
	/// Set to Menus or Detail only after a slide finishes, just before
	/// UnderBarControl.me.UpdateBarState is called.
	/// </summary>
	[HideInInspector]
	public LiveScreen liveScreen;

	/// <summary>
	/// Makes SetAllTexts run only on the first AppStart, so labels are not reloaded on later
	/// openings in the same session.
	/// </summary>
	private bool contentListUpDone = false;

	public Toggle AirToggle;
	public Toggle BlueToggle;
	public Toggle LocToggle;
	public Toggle SFXToggle;
	public Toggle VibToggle;

	public GameObject DeviceParent;
	public GameObject PassCodeParent;
	public GameObject ChatCellParent;

	/// <summary>
	/// The *V images mark the selected language row; ResetButtons clears all twelve and then
	/// enables one.
	/// </summary>
	public Image EnglishV;
	public Image ItalianV;
	public Image JapaneseV;
	public Image ChineseV;
	public Image KoreanV;
	public Image SpanishV;
	public Image TurkishV;
	public Image PolishV;
	public Image RussianV;
	public Image GermanV;
	public Image FrenchV;
	public Image PortugueseV;

	void Awake() {
		me = this;
	}

    void Start() {
		// Starting at 0.7 scale lets AppStartIE grow the screen to 1; AppStopIE shrinks it back to
		// the same 0.7.
		gameObject.transform.localScale = Vector3.one * 0.7f;
    }

    /// <summary>
    /// For each label, loads a TMP font asset from Resources using the path held in the localized
    /// TMP_FONT term, then sets the text from its own term. The flag is set first, so the method
    /// counts as done even if a later line throws.
    /// </summary>
    void SetAllTexts() {
		contentListUpDone = true;
		Title1Text.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		Title1Text.text = ScriptLocalization.Get("LB_SETTINGS_TITLE1");
		FlightText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		FlightText.text = ScriptLocalization.Get("LB_SETTINGS_AIRPLANE");
		GPSText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		GPSText.text = ScriptLocalization.Get("LB_SETTINGS_LOCATION");
		BluetoothText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		BluetoothText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH");
		PrivacyText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		PrivacyText.text = ScriptLocalization.Get("LB_SETTINGS_PRIVACY");
		Title2Text.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		Title2Text.text = ScriptLocalization.Get("LB_SETTINGS_TITLE2");
		LanguageText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		LanguageText.text = ScriptLocalization.Get("LB_SETTINGS_LANGUAGE");
		SFXText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		SFXText.text = ScriptLocalization.Get("LB_SETTINGS_SFX");
		VibText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		VibText.text = ScriptLocalization.Get("LB_SETTINGS_VIBRATE");
		ResetText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		ResetText.text = ScriptLocalization.Get("LB_SETTINGS_RESET");
		LanguageTitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		LanguageTitleText.text = ScriptLocalization.Get("LB_SETTINGS_LANGUAGE");
		EnglishText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		EnglishText.text = ScriptLocalization.Get("LB_ALERT_ENGLISH");
		ItalianText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		ItalianText.text = ScriptLocalization.Get("LB_ALERT_ITALIAN");
		JapaneseText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		JapaneseText.text = ScriptLocalization.Get("LB_ALERT_JAPANESE");
		ChineseText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		ChineseText.text = ScriptLocalization.Get("LB_ALERT_CHINESE");
		KoreanText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		KoreanText.text = ScriptLocalization.Get("LB_ALERT_KOREAN");
		SpanishText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		SpanishText.text = ScriptLocalization.Get("LB_ALERT_SPANISH");
		TurkishText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		TurkishText.text = ScriptLocalization.Get("LB_ALERT_TURKISH");
		PolishText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		PolishText.text = ScriptLocalization.Get("LB_ALERT_POLISH");
		RussianText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		RussianText.text = ScriptLocalization.Get("LB_ALERT_RUSSIAN");
		GermanText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		GermanText.text = ScriptLocalization.Get("LB_ALERT_GERMAN");
		FrenchText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		FrenchText.text = ScriptLocalization.Get("LB_ALERT_FRENCH");
		PortugueseText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		PortugueseText.text = ScriptLocalization.Get("LB_ALERT_PORTUGUESE");
		WarningText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		WarningText.text = ScriptLocalization.Get("LB_ALERT_WARNING");
		PrivacyTitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		PrivacyTitleText.text = ScriptLocalization.Get("LB_SETTINGS_PRIVACY");
		PrivacyContentText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		PrivacyContentText.text = ScriptLocalization.Get("LB_SETTINGS_PARTITION");
		BluetoothTitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		BluetoothTitleText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH");
		BluetoothContentText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		BluetoothContentText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH");
		DeviceTitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		DeviceTitleText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH_2");
		DeviceNameText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		DeviceNameText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH_4");
		DeviceConnectedText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		DeviceConnectedText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH_N");
	}

	//ButtonControl
	public void AppStart() {
		StartCoroutine("AppStartIE");
	}

	/// <summary>
	/// Locks touches, waits 0.1 s, enables input, fills labels on first use, syncs toggles, then
	/// scales to 1 and fades in over 0.3 s before marking the game's live screen as SETTINGS.
	/// </summary>
	IEnumerator AppStartIE() {
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
		if(! contentListUpDone) {
			SetAllTexts();
		}

		ResetButtons();

		iTween.ScaleTo(gameObject, new Vector3(1f,1f,1f), 0.3f);
		// iTween calls AppGroupAlpha by name with each tweened value; starting from the current
		// alpha lets an interrupted fade continue without a jump.
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
		// Matches the 0.3 s tweens, so the live screen and the bar change only once the screen is
		// fully shown.
		yield return new WaitForSeconds(0.3f);

		GameController.me.liveScreen = GameController.LiveScreen.SETTINGS;
		UnderBarControl.me.ShowBar();

		GameController.me.DownTouchStack();
	}

	public void AppStop() {
		StartCoroutine("AppStopIE");
	}

	IEnumerator AppStopIE() {
		GameController.me.UpTouchStack();

		// Slides any open detail panel back to the menu list in its own coroutine, which raises
		// and lowers the touch stack on its own.
		DetailToMenus();
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		// The 0.2 s fade is shorter than the 0.3 s shrink, so the screen is transparent before the
		// shrink ends.
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0.0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
		UnderBarControl.me.HideBar();
		yield return new WaitForSeconds(0.3f);

		// Input on the group is cut only after the animation; during the wait, touches depend on
		// the touch stack raised above.
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
		GameController.me.DownTouchStack();
	}
		
	public void DetailToMenus() {
		StartCoroutine("DetailToMenusIE");
	}

	/// <summary>
	/// Slides back to x 0 over 0.3 s, and only then hides every detail panel, so the open panel
	/// stays visible while it moves.
	/// </summary>
	IEnumerator DetailToMenusIE() {
		GameController.me.UpTouchStack();
		iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		yield return new WaitForSeconds(0.3f);

		ResetDetails();
		liveScreen = LiveScreen.Menus;
		UnderBarControl.me.UpdateBarState();
		GameController.me.DownTouchStack();
	}

	/// <summary>
	/// Hides all panels, slides to x -151 and fades in only the panel for num. For example, num 2
	/// fades Detail2CV from 0 to 1 over 0.2 s and enables its input. Any other num slides without
	/// showing a panel.
	/// </summary>
	IEnumerator MenusToDetailIE(int num) {
		GameController.me.UpTouchStack();

		ResetDetails();
		iTween.MoveTo(gameObject, iTween.Hash("x", -151f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		if (num == 1) {
			iTween.ValueTo (gameObject, iTween.Hash ("from", DetailCV.alpha, "to", 1f, "time", 0.2f, "onupdate", "DetailGroupAlpha"));
			DetailCV.interactable = true;
			DetailCV.blocksRaycasts = true;
		} else if (num == 2) {
			iTween.ValueTo (gameObject, iTween.Hash ("from", Detail2CV.alpha, "to", 1f, "time", 0.2f, "onupdate", "Detail2GroupAlpha"));
			Detail2CV.interactable = true;
			Detail2CV.blocksRaycasts = true;
		} else if (num == 3) {
			iTween.ValueTo (gameObject, iTween.Hash ("from", Detail3CV.alpha, "to", 1f, "time", 0.2f, "onupdate", "Detail3GroupAlpha"));
			Detail3CV.interactable = true;
			Detail3CV.blocksRaycasts = true;
		}

		yield return new WaitForSeconds(0.3f);
		liveScreen = LiveScreen.Detail;
		UnderBarControl.me.UpdateBarState();
		GameController.me.DownTouchStack();
	}

	/// <summary>
	/// Snaps all three panels to alpha 0 with no input. It runs before a panel is shown, so only
	/// one panel can be visible.
	/// </summary>
	void ResetDetails() {
		DetailCV.alpha = 0;
		DetailCV.interactable = false;
		DetailCV.blocksRaycasts = false;
		Detail2CV.alpha = 0;
		Detail2CV.interactable = false;
		Detail2CV.blocksRaycasts = false;
		Detail3CV.alpha = 0;
		Detail3CV.interactable = false;
		Detail3CV.blocksRaycasts = false;
	}

	public void MenusToDetail(int num) {
		// The string form of StartCoroutine passes num as the coroutine's single argument.
		StartCoroutine("MenusToDetailIE", num);
	}

	/// <summary>
	/// Any stored nonzero value counts as on, and only 0 counts as off.
	/// </summary>
	void ResetButtons() {
		if (PlayerPrefsControl.me.GetVars("Airplane") == 0) {
			AirToggle.isOn = false;
		} else {
			AirToggle.isOn = true;
		}

		if (PlayerPrefsControl.me.GetVars("Bluetooth") == 0) {
			BlueToggle.isOn = false;
		} else {
			BlueToggle.isOn = true;
		}

		if (PlayerPrefsControl.me.GetVars("Location") == 0) {
			LocToggle.isOn = false;
		} else {
			LocToggle.isOn = true;
		}

		if (PlayerPrefsControl.me.GetVars("SFX") == 0) {
			SFXToggle.isOn = false;
		} else {
			SFXToggle.isOn = true;
		}

		if (PlayerPrefsControl.me.GetVars("Vibration") == 0) {
			VibToggle.isOn = false;
		} else {
			VibToggle.isOn = true;
		}

		EnglishV.enabled = false;
		ItalianV.enabled = false;
		JapaneseV.enabled = false;
		ChineseV.enabled = false;
		KoreanV.enabled = false;
		SpanishV.enabled = false;
		TurkishV.enabled = false;
		PolishV.enabled = false;
		RussianV.enabled = false;
		GermanV.enabled = false;
		FrenchV.enabled = false;
		PortugueseV.enabled = false;

		// Matches I2's current language name; a name outside these twelve falls back to the
		// English mark.
		if(LocalizationManager.CurrentLanguage == "English") {
			EnglishV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Italian") {
			ItalianV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Japanese") {
			JapaneseV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Chinese") {
			ChineseV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Korean") {
			KoreanV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Spanish") {
			SpanishV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Turkish") {
			TurkishV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Polish") {
			PolishV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Russian") {
			RussianV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "German") {
			GermanV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "French") {
			FrenchV.enabled = true;
		} else if(LocalizationManager.CurrentLanguage == "Portuguese") {
			PortugueseV.enabled = true;
		} else {
			EnglishV.enabled = true;
		}
	}

	/// <summary>
	/// These four methods are iTween onupdate targets, looked up by the exact method name strings
	/// used in the tweens.
	/// </summary>
	void AppGroupAlpha(float alpha) {
		AppCV.alpha = alpha;
	}

	void DetailGroupAlpha(float alpha) {
		DetailCV.alpha = alpha;
	}

	void Detail2GroupAlpha(float alpha) {
		Detail2CV.alpha = alpha;
	}

	void Detail3GroupAlpha(float alpha) {
		Detail3CV.alpha = alpha;
	}

	/// <summary>
	/// Maps num 1 to 5 to Airplane, Bluetooth, Location, SFX and Vibration. It reads each toggle's
	/// current isOn and stores 1 or 0; any other num does nothing.
	/// </summary>
	public void ToggleButtonClicked(int num) {
		switch (num) {
		case 1:
			if (AirToggle.isOn) {
				// Turning the toggle on records 1, then flips the toggle back off and shows the
				// flight alert.
				PlayerPrefsControl.me.SetVars("Airplane", 1);

				AirToggle.isOn = false;
				AlarmControl.me.PopUp(ScriptLocalization.Get("LB_ALERT_FLIGHT"));
			} else {
				PlayerPrefsControl.me.SetVars("Airplane", 0);
			}
			break;
		case 2:
			if(BlueToggle.isOn) {
				PlayerPrefsControl.me.SetVars("Bluetooth", 1);
				// Shows the device list and starts DeviceFinding by name, which lets the off
				// branch stop it by the same name.
				DeviceParent.SetActive(true);
				StartCoroutine("DeviceFinding");
			} else {
				PlayerPrefsControl.me.SetVars("Bluetooth", 0);
				StopCoroutine("DeviceFinding");
				// Turning Bluetooth off stops the search and hides the keypad, the passcode entry
				// and the device list.
				KeyPadControl.me.HidePad();
				PassCodeParent.SetActive(false);
				DeviceParent.SetActive(false);
			}
			break;
		case 3:
			if(LocToggle.isOn) {
				PlayerPrefsControl.me.SetVars("Location", 1);
			} else {
				PlayerPrefsControl.me.SetVars("Location", 0);
			}
			break;
		case 4:
			if(SFXToggle.isOn) {
				PlayerPrefsControl.me.SetVars("SFX", 1);
				// SFX and Vibration are also written directly to Unity PlayerPrefs under the same
				// key, besides the PlayerPrefsControl call.
				PlayerPrefs.SetInt("SFX", 1);
			} else {
				PlayerPrefsControl.me.SetVars("SFX", 0);
				PlayerPrefs.SetInt("SFX", 0);
			}
			break;
		case 5:
			if(VibToggle.isOn) {
				PlayerPrefsControl.me.SetVars("Vibration", 1);
				PlayerPrefs.SetInt("Vibration", 1);
			} else {
				PlayerPrefsControl.me.SetVars("Vibration", 0);
				PlayerPrefs.SetInt("Vibration", 0);
			}
			break;
		}
	}

	/// <summary>
	/// Shows the _4 label, waits 2 seconds, then shows the _3 label and reveals the passcode entry.
	/// StopCoroutine can stop it during the wait.
	/// </summary>
	IEnumerator DeviceFinding() {
		DeviceNameText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH_4");
		yield return new WaitForSeconds (2);
		DeviceNameText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH_3");
		PassCodeParent.SetActive(true);
	}

	public void PassCodeButtonClicked() {
		// Taps are ignored while GameController.me.IsTouchAvailable is false.
		if (GameController.me.IsTouchAvailable) {
			Debug.Log ("PassCodeClicked");
			KeyPadControl.me.ShowPad ();
		}
	}

	/// <summary>
	/// Marks the device as connected and hides the passcode entry. The chat sequence runs only
	/// while the stored BluetoothConnectCall value is 0.
	/// </summary>
	public void DeviceConnected() {
		DeviceConnectedText.text = ScriptLocalization.Get("LB_SETTINGS_BLUETOOTH_Y");
		PassCodeParent.SetActive(false);
	
		if (PlayerPrefsControl.me.GetVars("BluetoothConnectCall") == 0) {
			// Locks the Bluetooth toggle and stops panel 3 from taking raycasts while the chat
			// cell shows. ChatEnded restores the raycasts, but the toggle stays locked.
			BlueToggle.interactable = false;
			Detail3CV.blocksRaycasts = false;
			ChatCellParent.SetActive (true);
			StartCoroutine (EventController_LB.me.BluetoothConnectCall ());
		}
	}

	public void ChatEnded() {
		ChatCellParent.SetActive (false);
		Detail3CV.blocksRaycasts = true;
	}

	public void ArrowButtonClicked(int num) {
		if(GameController.me.IsTouchAvailable) { 
			MenusToDetail(num);
		}
	}

	public void LanguageButtonClicked(int num) {
		// The popup is opened before the coroutine starts, so the coroutine's wait loop sees it as
		// on.
		AlarmControl.me.PopUpforEnding(ScriptLocalization.Get("LB_ALERT_RESTART"));
		StartCoroutine("LanguageChangeIE", num);
	}

	IEnumerator LanguageChangeIE(int num) {
		GameController.me.UpTouchStack();

		// Waits while the popup is open or no button has been recorded yet: 1 goes ahead, 2
		// cancels, and 0 keeps waiting.
		while (AlarmControl.me.IsOn || AlarmControl.me.WhichButtonNoneOkayCancel == 0) {
			yield return null;
		}

		if (AlarmControl.me.WhichButtonNoneOkayCancel == 1) {
			// Stores num from 1 to 12 in the same order as the language array below: 1 English, 2
			// Italian, 3 Japanese, up to 12 Portuguese.
			PlayerPrefs.SetInt ("LANGUAGE", num);
			// Re-syncs the toggles and language marks before the chosen language's mark is
			// enabled.
			ResetButtons ();

			if (num == 1) {
				EnglishV.enabled = true;
			} else if (num == 2) {
				ItalianV.enabled = true;
			} else if (num == 3) {
				JapaneseV.enabled = true;
			} else if (num == 4) {
				ChineseV.enabled = true;
			} else if (num == 5) {
				KoreanV.enabled = true;
			} else if (num == 6) {
				SpanishV.enabled = true;
			} else if (num == 7) {
				TurkishV.enabled = true;
			} else if (num == 8) {
				PolishV.enabled = true;
			} else if (num == 9) {
				RussianV.enabled = true;
			} else if (num == 10) {
				GermanV.enabled = true;
			} else if (num == 11) {
				FrenchV.enabled = true;
			} else if (num == 12) {
				PortugueseV.enabled = true;
			} else {
				EnglishV.enabled = true;
			}
			// I2 keeps the current language in its own PlayerPrefs key, so the game restarts in it.
			LocalizationManager.CurrentLanguage = new string[] { "English", "Italian", "Japanese", "Chinese", "Korean", "Spanish", "Turkish", "Polish", "Russian", "German", "French", "Portuguese" } [num - 1];
			EndingControl.me.RestartTheGame ();
			GameController.me.DownTouchStack();
		} else if (AlarmControl.me.WhichButtonNoneOkayCancel == 2) {
			// On cancel, only the touch lock is released and nothing is stored.
			GameController.me.DownTouchStack();
			yield break;
		}
	}
		
	public void ResetButtonClicked() {
		AlarmControl.me.PopUpforEnding(ScriptLocalization.Get("LB_ALERT_RESET"));

		StartCoroutine("ResetButtonClickedIE");
	}

	IEnumerator ResetButtonClickedIE() {
		GameController.me.UpTouchStack();

		while (AlarmControl.me.IsOn || AlarmControl.me.WhichButtonNoneOkayCancel == 0) {
			yield return null;
		}

		if (AlarmControl.me.WhichButtonNoneOkayCancel == 1) {
			// Every PlayerPrefs key is wiped. If KillDickey equals 2, that value is written back
			// afterwards, so it alone survives the reset.
			if (PlayerPrefs.GetInt("KillDickey", 0) == 2) {
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetInt("KillDickey", 2);

			} else {
				PlayerPrefs.DeleteAll();

			}

            // The cloud save runs after the wipe and before the restart.
            CloudControl.me.CloudSave();
            EndingControl.me.RestartTheGame ();
			// Reached only on confirm; the touch lock is released after the restart is requested.
			GameController.me.DownTouchStack();
		} else if (AlarmControl.me.WhichButtonNoneOkayCancel == 2) {
			GameController.me.DownTouchStack();
			yield break;
		}
	}

	/// <summary>
	/// The settings screen's own two slide states, separate from GameController.LiveScreen.
	/// </summary>
	public enum LiveScreen 
	{
		Menus, Detail
	}
}
