/*
 * Collects a four-digit code from keypad presses, filling one dot image per digit and building the
 * number in tempPassCode. When the fourth digit arrives, the current GameController screen decides
 * what happens next. The passcode, picture and settings screens start a matching coroutine at
 * once. The Facebook and Twitter screens only hide the pad, and matching waits until FacebookLogIn
 * or TwitterLogIn starts MatchTheCode. Each matching coroutine raises the touch stack on entry and
 * lowers it on exit, and ResetDots clears the dots and the number for the next attempt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CodeDots : MonoBehaviour {

	public Image FirstDot;
	public Image SecondDot;
	public Image ThirdDot;
	public Image FourthDot;
	public Sprite FullDot;
	public Sprite EmptyDot;

	/// <summary>
	/// Counts the digits entered so far, from 0 to 4; once it reaches 4, further presses change
	/// nothing until ResetDots sets it back to 0.
	/// </summary>
	private int dotNum = 0;

	/// <summary>
	/// Digits are weighted 1000, 100, 10 and 1 in entry order, so pressing 3, 7, 0, 2 builds 3702,
	/// and pressing 0, 4, 2, 9 builds 429, which means a leading zero gives a value below 1000.
	/// </summary>
	private int tempPassCode = 0;

	/// <summary>
	/// Failed-attempt counters that drive the hint and reset prompts; each goes back to 0 only on a
	/// successful match in its own app.
	/// </summary>
	private int facebookFalseNum = 0;
	private int twitterFalseNum = 0;

	private int passNumForPassCode = 1105;
	private int passNumForPassCode2 = 511;
	private int passNumForPartition = 4989;
	private int passNumForFacebook = 1018;
	private int passNumForFacebook2 = 1810;
	private int passNumForPicture = 1026;
	private int passNumForBluetooth = 1015;
	private int passNumForTwitterReset = 2255;

	/// <summary>
	/// Ignored while touch is unavailable. num is added with no range check, so the caller must
	/// pass a single digit or it will spill into the next higher place.
	/// </summary>
	public void IncreaseDotNum (int num) {
		if (GameController.me.IsTouchAvailable) {
			if (dotNum == 0) {
				dotNum = 1;
				FirstDot.sprite = FullDot;
				tempPassCode = tempPassCode + num * 1000;
			} else if (dotNum == 1) {
				dotNum = 2;
				SecondDot.sprite = FullDot;
				tempPassCode = tempPassCode + num * 100;
			} else if (dotNum == 2) {
				dotNum = 3;
				ThirdDot.sprite = FullDot;
				tempPassCode = tempPassCode + num * 10;
			} else if (dotNum == 3) {
				dotNum = 4;
				FourthDot.sprite = FullDot;
				tempPassCode = tempPassCode + num;

				// The screen is read only at the fourth digit; on a screen not listed here the
				// dots stay full and nothing follows.
				if (GameController.me.liveScreen == GameController.LiveScreen.PASSCODE) {
					StartCoroutine ("MatchTheCode");
				} else if (GameController.me.liveScreen == GameController.LiveScreen.FACEBOOK) {
					KeyPadControl.me.HidePad ();
				} else if (GameController.me.liveScreen == GameController.LiveScreen.PICTURE) {
					StartCoroutine ("MatchTheCodeForPicture");
				} else if (GameController.me.liveScreen == GameController.LiveScreen.SETTINGS) {
					StartCoroutine ("MatchTheCodeForBluetooth");
				} else if (GameController.me.liveScreen == GameController.LiveScreen.TWITTER) {
					KeyPadControl.me.HidePad ();
				}
			}
		}
	}

	/// <summary>
	/// After a 0.3 s pause the screen is read again, then the branches are tried in order. The two
	/// passcode successes leave the dots filled, while the Facebook and Twitter successes reset
	/// them. Any other result shakes the camera and clears the dots. This includes a Twitter match
	/// while the TwitterReseted flag is not 2. On the Facebook or Twitter screen such a result also
	/// counts toward that app's hint counter.
	/// </summary>
	IEnumerator MatchTheCode () {

		GameController.me.UpTouchStack ();

		yield return new WaitForSeconds (0.3f);

		if (GameController.me.liveScreen == GameController.LiveScreen.PASSCODE
			&& (tempPassCode == AchievementControl.me.passNumForPassCode || tempPassCode == AchievementControl.me.passNumForPassCode2)) {
			GraphicController.me.PassToMainChosen ();
		} else if (GameController.me.liveScreen == GameController.LiveScreen.PASSCODE && tempPassCode == passNumForPartition) {
			GraphicController.me.PassToPartitionChosen ();
		} else if (GameController.me.liveScreen == GameController.LiveScreen.FACEBOOK
			&& (tempPassCode == passNumForFacebook || tempPassCode == passNumForFacebook2)) {
			AchievementControl.me.AchievedOrNot (23, false);
			StartCoroutine (FacebookAppControl.me.DismissPassCode ());
			ResetDots ();
			facebookFalseNum = 0;
		} else if (GameController.me.liveScreen == GameController.LiveScreen.TWITTER && tempPassCode == passNumForTwitterReset
			&& PlayerPrefsControl.me.GetVars ("TwitterReseted") == 2) {
			AchievementControl.me.AchievedOrNot (26, false);
			StartCoroutine (TwitterAppControl.me.DismissPassCode ());
			ResetDots ();
			twitterFalseNum = 0;
		} else {
			if (GameController.me.liveScreen == GameController.LiveScreen.FACEBOOK) {
				ShowHint ();
			} else if (GameController.me.liveScreen == GameController.LiveScreen.TWITTER) {
				ShowTwitterHint ();
			}
			CameraController.me.shake = 0.2f;
			ResetDots ();
		}

		GameController.me.DownTouchStack ();
	}

	/// <summary>
	/// On success the pad is hidden and the dots are cleared 0.3 s later, then touch is re-enabled
	/// before album 2 opens. On failure the camera shakes, the dots clear, the pad hides, and a
	/// further 0.3 s wait keeps the touch stack raised until the pad has closed.
	/// </summary>
	IEnumerator MatchTheCodeForPicture () {

		GameController.me.UpTouchStack ();

		yield return new WaitForSeconds (0.5f);

		if (tempPassCode == passNumForPicture) {
			KeyPadControl.me.HidePad ();
			yield return new WaitForSeconds (0.3f);
			ResetDots ();
			AchievementControl.me.AchievedOrNot (16, false);
			GameController.me.IsTouchAvailable = true;
			PictureAppControl.me.AlbumButtonClicked (2);
		} else {
			CameraController.me.shake = 0.2f;
			yield return new WaitForSeconds (0.2f);
			ResetDots ();
			KeyPadControl.me.HidePad ();
			yield return new WaitForSeconds (0.3f);
		}

		GameController.me.DownTouchStack ();
	}

	IEnumerator MatchTheCodeForBluetooth () {

		GameController.me.UpTouchStack ();

		yield return new WaitForSeconds (0.5f);

		// Accepts either the stored field or the literal 175.
		if (tempPassCode == passNumForBluetooth || tempPassCode == 175) {
			KeyPadControl.me.HidePad ();
			yield return new WaitForSeconds (0.3f);
			ResetDots ();
			SettingsControl.me.DeviceConnected ();
		} else {
			CameraController.me.shake = 0.2f;
			yield return new WaitForSeconds (0.2f);
			ResetDots ();
			KeyPadControl.me.HidePad ();
			yield return new WaitForSeconds (0.3f);
		}

		GameController.me.DownTouchStack ();
	}

	public void ResetDots () {
		dotNum = 0;
		tempPassCode = 0;
		FirstDot.sprite = EmptyDot;
		SecondDot.sprite = EmptyDot;
		ThirdDot.sprite = EmptyDot;
		FourthDot.sprite = EmptyDot;
	}

	/// <summary>
	/// Raises the Facebook hint on the third failure since the last success and again on every
	/// later failure.
	/// </summary>
	void ShowHint () {
		facebookFalseNum++;
		if (facebookFalseNum >= 3) {
			FacebookAppControl.me.ShowHint ();
		}
	}

	/// <summary>
	/// The pad is hidden in both branches. When the EmailFound flag is 2, whatever digits were
	/// entered are matched, so a partial entry of 4 then 5 is compared as 4500.
	/// </summary>
	public void FacebookLogIn () {
		if (GameController.me.IsTouchAvailable && GameController.me.liveScreen == GameController.LiveScreen.FACEBOOK) {
			KeyPadControl.me.HidePad ();
			if (PlayerPrefsControl.me.GetVars ("EmailFound") == 2) {
				StartCoroutine ("MatchTheCode");
			} else {
				CameraController.me.shake = 0.2f;
				ResetDots ();
			}
		}
	}

	/// <summary>
	/// From the fifth failure both prompts are raised on each attempt, because both thresholds are
	/// passed.
	/// </summary>
	void ShowTwitterHint () {
		twitterFalseNum++;
		if (twitterFalseNum >= 3) {
			TwitterAppControl.me.ShowHint ();
		}
		if (twitterFalseNum >= 5) {
			TwitterAppControl.me.ShowReset ();
		}
	}

	/// <summary>
	/// Works like FacebookLogIn, but is gated on the TwitterReseted screen check and the IDFound
	/// flag instead.
	/// </summary>
	public void TwitterLogIn () {
		if (GameController.me.IsTouchAvailable && GameController.me.liveScreen == GameController.LiveScreen.TWITTER) {
			KeyPadControl.me.HidePad ();
			if (PlayerPrefsControl.me.GetVars ("IDFound") == 2) {
				StartCoroutine ("MatchTheCode");
			} else {
				CameraController.me.shake = 0.2f;
				ResetDots ();
			}
		}
	}

}
