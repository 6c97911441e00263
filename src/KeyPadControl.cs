/*
 * Drives a bottom pad that slides up either as a two-choice message reply or as a passcode number
 * pad, depending on GameController.liveScreen. Reply offers arrive through UpdateChooseInfo, which
 * also queues them in PendingList so that ShowPendingChoose can show one again by recipient
 * number. Choosing a text moves a circle onto it and enables the send button. Sending records the
 * choice, removes every pending entry for that number and hands the text to MessageAppControl.
 * Number presses go to the CodeDots row of the live screen. ShowPad and HidePad animate the pad
 * and hold the touch stack for the 0.3 s motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class KeyPadControl : MonoBehaviour {

	public static KeyPadControl me;

	public CanvasGroup KeyPadCV;
	/// <summary>
	/// True while the pad is up. ShowBarNow and HideBarNow check it, so a repeated show or hide
	/// does nothing.
	/// </summary>
	bool padIsShown;
	public RectTransform MessageDetailRect;

	public CanvasGroup MessageChooseCV;
	public Button PictureButton;
	public Button MessageButton;
	public TextMeshProUGUI Text1;
	public TextMeshProUGUI Text2;
	public Image ChosenCircle;
	public Image BeforeBackground;
	public TextMeshProUGUI TextBefore;

	private string nameOfRecipient;
	private string numberOfRecipient;
	private string contentText;
	/// <summary>
	/// 0 means nothing chosen, 1 the first text, 2 the second; it is reset to 0 after a send and when a new choice is shown.
	/// </summary>
	private int chosenIndex;

	/// <summary>
	/// One entry per offered reply. Several entries may share a number, and all of them are removed
	/// together on send.
	/// </summary>
	public List<PendingMessage> PendingList = new List<PendingMessage>();

	public CanvasGroup PassCodeNumCV;
	public CodeDots FacebookCodeDots;
	public CanvasGroup LockBack;
	public CodeDots PictureCodeDots;
	public CodeDots BluetoothCodeDots;
	public CodeDots TwitterCodeDots;

	void Awake() {
		me = this;
	}

	// Pending List For Message
	public void UpdateChooseInfo(string mName, string mNumber, string mFirstMessage, string mSecondMessage) {
		nameOfRecipient = mName;
		numberOfRecipient = mNumber;

		Text1.text = mFirstMessage;
		Text2.text = mSecondMessage;
		// The circle is hidden at once and both buttons are disabled, so nothing can be sent until
		// a text is chosen.
		ChosenCircle.CrossFadeAlpha(0f, 0f, false);
		chosenIndex = 0;
		PictureButton.interactable = false;
		MessageButton.interactable = false;

		PendingList.Add(new PendingMessage(mName, mNumber, mFirstMessage, mSecondMessage));

		ShowPad();
	}
	public void ShowPendingChoose(string mNumber) {
		// The loop does not stop at a match. With duplicate entries, each one refills the same
		// fields, so the last match's texts stay shown; after the first call, later ShowPad calls
		// do not slide the pad again.
		for (int a = 0; a < PendingList.Count; a++) {
			if (PendingList[a].Number == mNumber) {
				nameOfRecipient = PendingList[a].Name;
				numberOfRecipient = PendingList[a].Number;
				Text1.text = PendingList[a].FirstMessage;
				Text2.text = PendingList[a].SecondMessage;
				ChosenCircle.CrossFadeAlpha(0f, 0f, false);
				chosenIndex = 0;
				PictureButton.interactable = false;
				MessageButton.interactable = false;

				ShowPad();
			}
		}
	}

	public void TextButtonClicked(int num) {
		if (GameController.me.IsTouchAvailable) {
			// Started by name, so num is passed as the coroutine's single argument.
			StartCoroutine("MoveChosenImage", num);
		}
	}
	IEnumerator MoveChosenImage(int num) {
		// Choosing the text that is already chosen does nothing. While the circle fades, touch is
		// blocked through IsTouchAvailable directly rather than through the touch stack.
		if (num != chosenIndex) {
			GameController.me.IsTouchAvailable = false;
			if (num == 1) {
				// The circle fades out first only when it sits on the other text; from no choice
				// it simply appears at the new place.
				if (chosenIndex == 2) {
					ChosenCircle.CrossFadeAlpha(0f, 0.2f, true);
					yield return new WaitForSeconds(0.2f);
				}
				// -53 and -92.5 are the anchored y positions of the circle for the first and
				// second text.
				ChosenCircle.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -53f);
				contentText = Text1.text;
			}
			else {
				if (chosenIndex == 1) {
					ChosenCircle.CrossFadeAlpha(0f, 0.2f, true);
					yield return new WaitForSeconds(0.2f);
				}
				ChosenCircle.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -92.5f);
				contentText = Text2.text;
			}
			ChosenCircle.CrossFadeAlpha(1f, 0.2f, true);
			yield return new WaitForSeconds(0.2f);
			// chosenIndex is updated only after the fade-in, so it keeps its old value while the
			// animation runs.
			chosenIndex = num;
			MessageButton.interactable = true;
			GameController.me.IsTouchAvailable = true;
		}
	}

	public void MessageButtonClicked() {
		if (GameController.me.IsTouchAvailable) {
			MessageButton.interactable = false;
			// At most one reply is recorded per send: the first pair whose On flag is 1 and whose
			// Over flag is still 0, with the Tom1 pair checked before Tom2. Other sends store
			// nothing.
			if (PlayerPrefs.GetInt("SMSfromTom1On", 0) == 1 && PlayerPrefs.GetInt("SMSfromTom1Over", 0) == 0) {
				PlayerPrefs.SetInt("SMSfromTom1Over", 1);
				PlayerPrefs.SetInt("ChosenTomAnswer", chosenIndex);
			}
			else if (PlayerPrefs.GetInt("SMSfromTom2On", 0) == 1 && PlayerPrefs.GetInt("SMSfromTom2Over", 0) == 0) {
				PlayerPrefs.SetInt("SMSfromTom2Over", 1);
				PlayerPrefs.SetInt("ChosenTomAnswer2", chosenIndex);
			}
			
			// Backwards, so RemoveAt shifts no entry that is still to be visited.
			for (int a = PendingList.Count - 1; a >= 0; a--) {
				if (PendingList[a].Number == numberOfRecipient) {
					PendingList.RemoveAt(a);
					Debug.Log("Removed pending list of " + numberOfRecipient);
				}
			}
			// contentText is the text picked in MoveChosenImage.
			MessageAppControl.me.MessageSend(nameOfRecipient, numberOfRecipient, contentText);

			chosenIndex = 0;
			HidePad();
		}
	}	

	public void StatusOfBeforeBack() {
		BeforeBackground.enabled = false;
		TextBefore.enabled = false;
	}
	/// <summary>
	/// If the pad is up, the before-text fades out over 0.3 s. In every case the alphas are then
	/// restored to 1 and both elements are disabled, ready for the next enable.
	/// </summary>
	public IEnumerator BeforeBackDisappear() {
		if (padIsShown) {
			BeforeBackground.CrossFadeAlpha(0f, 0.3f, false);
			TextBefore.CrossFadeAlpha(0f, 0.3f, false);
			yield return new WaitForSeconds(0.3f);
		}
		BeforeBackground.CrossFadeAlpha(1f, 0f, false);
		TextBefore.CrossFadeAlpha(1f, 0f, false);

		BeforeBackground.enabled = false;
		TextBefore.enabled = false;

		yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// Called on each iTween step: it resizes the message area and keeps the conversation scrolled
	/// to the bottom.
	/// </summary>
	void RectHeight(float height) {
		MessageDetailRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		MessageAppControl.me.ScrollDownToBottom();
	}

	/* Locker related */
	public void NumberButtonClicked(int num) {
		if (GameController.me.IsTouchAvailable) {
			// Each locked screen has its own dot row; on any screen not listed here, digits are
			// ignored.
			switch (GameController.me.liveScreen) {
				case GameController.LiveScreen.FACEBOOK:
					FacebookCodeDots.IncreaseDotNum(num);
					break;
				case GameController.LiveScreen.PICTURE:
					PictureCodeDots.IncreaseDotNum(num);
					break;
				case GameController.LiveScreen.SETTINGS:
					BluetoothCodeDots.IncreaseDotNum(num);
					break;
				case GameController.LiveScreen.TWITTER:
					TwitterCodeDots.IncreaseDotNum(num);
					break;
			}
		}
	}

	/* Ani */
	public void ShowPad() {
		// Facebook, Settings and Twitter get only the number pad. Picture also shows the LockBack
		// panel. Message shows the reply choice and hides the before-text.
		if (GameController.me.liveScreen == GameController.LiveScreen.FACEBOOK || GameController.me.liveScreen == GameController.LiveScreen.SETTINGS || GameController.me.liveScreen == GameController.LiveScreen.TWITTER) {
			PassCodeNumCV.alpha = 1f;
			PassCodeNumCV.interactable = true;
			PassCodeNumCV.blocksRaycasts = true;
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE) {
			MessageChooseCV.alpha = 1f;
			MessageChooseCV.interactable = true;
			MessageChooseCV.blocksRaycasts = true;
			StatusOfBeforeBack();
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.PICTURE) {
			PassCodeNumCV.alpha = 1f;
			PassCodeNumCV.interactable = true;
			PassCodeNumCV.blocksRaycasts = true;
			LockBack.alpha = 1f;
			LockBack.interactable = true;
			LockBack.blocksRaycasts = true;
		}
		StartCoroutine("ShowBarNow");
	}
	public void HidePad() {
		StartCoroutine("HideBarNow");
	}
	IEnumerator ShowBarNow() {
		if (!padIsShown) {
			GameController.me.UpTouchStack();
			padIsShown = true;
			KeyPadCV.interactable = true;
			KeyPadCV.blocksRaycasts = true;
			iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ValueTo(gameObject, iTween.Hash("from", KeyPadCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "KeyPadGroupAlpha"));
			if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE) {
				// The message area shrinks to 138 while the pad rises, and HideBarNow grows it
				// back to 241.
				iTween.ValueTo(gameObject, iTween.Hash("from", MessageDetailRect.sizeDelta.y, "to", 138f, "time", 0.3f, "onupdate", "RectHeight"));
			}
			if (GameController.me.liveScreen == GameController.LiveScreen.PICTURE) {
				// LockBack drops to 38.5 with a bounce over 0.7 s, which is longer than the 0.3 s
				// wait, so touch returns before the bounce ends.
				iTween.MoveTo(LockBack.gameObject, iTween.Hash("y", 38.5f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
			}
			yield return new WaitForSeconds(0.3f);
			GameController.me.DownTouchStack();
		}
	}
	IEnumerator HideBarNow() {
		if (padIsShown) {
			GameController.me.UpTouchStack();
			iTween.MoveTo(gameObject, iTween.Hash("y", -122f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ValueTo(gameObject, iTween.Hash("from", KeyPadCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "KeyPadGroupAlpha"));
			if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE) {
				iTween.ValueTo(gameObject, iTween.Hash("from", MessageDetailRect.sizeDelta.y, "to", 241f, "time", 0.3f, "onupdate", "RectHeight"));
			}
			if (GameController.me.liveScreen == GameController.LiveScreen.PICTURE) {
				iTween.MoveTo(LockBack.gameObject, iTween.Hash("y", 324.5f, "islocal", true, "time", 0.3f));
			}
			yield return new WaitForSeconds(0.3f);
			// All three pad groups are reset only after the slide ends, so each screen starts
			// hidden the next time ShowPad runs.
			KeyPadCV.interactable = false;
			KeyPadCV.blocksRaycasts = false;
			padIsShown = false;

			PassCodeNumCV.alpha = 0f;
			PassCodeNumCV.interactable = false;
			PassCodeNumCV.blocksRaycasts = false;
			MessageChooseCV.alpha = 0f;
			MessageChooseCV.interactable = false;
			MessageChooseCV.blocksRaycasts = false;
			LockBack.alpha = 0f;
			LockBack.interactable = false;
			LockBack.blocksRaycasts = false;
			GameController.me.DownTouchStack();
		}
	}
	void KeyPadGroupAlpha(float alpha) {
		KeyPadCV.alpha = alpha;
	}
}
