/*
 * Shows a credits panel that fades in, sizes its localized text to fit, and then scrolls it from
 * top to bottom over 60 seconds after a 3-second delay. The panel opens through AppStart with a
 * mode value, or through AppStartQuick when a saved flag asks for credits as the scene loads. The
 * mode decides whether the back button or a black blank is shown, and whether the restart button
 * slides in once the scroll ends. Opening and closing raise the GameController touch stack for the
 * length of the fade and lower it afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class CreditsControl : MonoBehaviour {

	public static CreditsControl me;

	public CanvasGroup AppCV;
	public TextMeshProUGUI CreditsText;
	public RectTransform TextBackground;
	public LayoutElement script;
	float lineHeight = 11f;
	int isStartOrGame;
	public ScrollRect myScrollRect;
	public GameObject BlackBlank;
	public Image BackButton;
	public GameObject RestartButton;

	public Image BlackForAll;

	void Awake() {
		me = this;
	}
	void Start() {
		BlackForAll.CrossFadeAlpha(0f, 0f, false);
		// After the true or the pill ending the scene is loaded with CreditOn set: credits at once.
		if (PlayerPrefs.GetInt("CreditOn", 0) == 1) {
			AppStartQuick();
		}
	}
	/// <summary>
	/// start1Game2 becomes the mode that ScrollCredits and ShowPower read. A value of 1 enables the
	/// back button and hides the black blank; any other value does the reverse.
	/// </summary>
	public void AppStart(int start1Game2) {
		isStartOrGame = start1Game2;
		StartCoroutine("AppStartIE");
	}
	IEnumerator AppStartIE() {
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
		ScrollCredits();
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
		yield return new WaitForSeconds(0.3f);
		GameController.me.DownTouchStack();
	}
	public void AppStartQuick() {
		isStartOrGame = 2;
		BGMController.me.StartBGM(BGMController.Status.MENU);
		// Cleared here so that the next scene load starts normally and does not jump straight into
		// the credits again.
		PlayerPrefs.SetInt("CreditOn", 0);
		ScrollCredits();
		AppCV.alpha = 1f;
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
	}
	public void AppStop() {
		StartCoroutine("AppStopIE");
	}
	IEnumerator AppStopIE() {
		GameController.me.UpTouchStack();
		// The scroll starts again from the top when the credits are opened again.
		iTween.StopByName("Credits");
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
		// Waits 0.3 s, past the end of the 0.2 s fade, before input to the panel is cut.
		yield return new WaitForSeconds(0.3f);
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
		GameController.me.DownTouchStack();
	}
	void AppGroupAlpha(float alpha) {
		AppCV.alpha = alpha;
	}

	void ScrollMethod(float yPos) {
		myScrollRect.verticalNormalizedPosition = yPos;
	}
	void ScrollCredits() {
		CreditsText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
		CreditsText.text = I2.Loc.ScriptLocalization.Get("LB_CREDITS_CONCEPT");
		CreditsText.ForceMeshUpdate();
		// Layout height comes from the line count: lineHeight of 11 times the count. For example,
		// 40 lines give a content and background height of 440 units.
		TMP_TextInfo textInfo = CreditsText.GetTextInfo(CreditsText.text);
		int lineCount = textInfo.lineCount;
		script.preferredHeight = lineHeight * lineCount;
		TextBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lineCount);
		if (isStartOrGame == 1) {
			BlackBlank.SetActive(false);
			BackButton.enabled = true;
		}
		else {
			BlackBlank.SetActive(true);
			BackButton.enabled = false;
		}
		// Only mode 0 stops a running "Credits" tween before the new one starts.
		if (isStartOrGame == 0) {
			iTween.StopByName("Credits");
		}
		myScrollRect.verticalNormalizedPosition = 1f;
		// A normalized position of 1 is the top and 0 is the bottom. Naming the tween lets
		// AppStopIE stop it, and ShowPower runs when it completes.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 60f, "onupdate", "ScrollMethod", "delay", 3f, "name", "Credits", "oncomplete", "ShowPower"));
	}
	void ShowPower() {
		// Only mode 2 brings the restart button in, moving it to y -110 over half a second.
		if (isStartOrGame == 2) {
			iTween.MoveTo(RestartButton, iTween.Hash("y", -110f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
		}
	}

	public void BackButtonClicked() {
		if (GameController.me.IsTouchAvailable) {
			AppStop();
		}
	}
	public void RestartButtonClicked() {
		StartCoroutine(RestartIE());
	}
	IEnumerator RestartIE() {
		GameController.me.UpTouchStack();
		BlackForAll.CrossFadeAlpha(1f, 0.7f, false);
		BlackForAll.raycastTarget = true;
		yield return new WaitForSeconds(0.7f);
		// The active scene reloads by build index only after the 0.7 s fade to black has finished.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

}
