/*
 * Plays the opening logo sequence with touch blocked, then removes the first cover screen. After
 * the fade from black, the two fill animations trigger together with a sound. The saved PillIsOn
 * flag then decides whether the idle phone screen is shown, or hidden while the power ending
 * coroutine starts. Finally the cover object scales up and fades out before touch is lowered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogoControl : MonoBehaviour {

	public static LogoControl me;

	public CanvasGroup IdlePhoneScreen;
	public Image BlackBackground;
	public Image Logo;
	public Image LogoCalroDex;
	public Image BlueBox;
	public Image BlackBox;
	public Animator BlueAni;
	public Animator BlackAni;

	public GameObject FirstObject;
	public CanvasGroup FirstCV;

	public AudioSource source;

	void Awake() {
		me = this;
	}
	void Start() {
		LogoCalroDex.CrossFadeAlpha(0f, 0f, false);
		EventController_LB.me.BeforeEvent();
		StartCoroutine(PlayIE());
	}
	IEnumerator PlayIE() {
		GameController.me.UpTouchStack();
		BlackBackground.CrossFadeAlpha(0f, 0.5f, false);
		yield return new WaitForSeconds(1f);
		BlackAni.SetTrigger("FillTheBlue");
		yield return new WaitForSeconds(1f);
		Logo.enabled = true;
		BlueAni.SetTrigger("FillTheBlue");
		PlaySFX();
		yield return new WaitForSeconds(2f);
		// For Chinese, the boxes and logo fade out and a second logo shows for 3 s; other
		// languages just wait 1 s.
		if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese") {
			BlackBox.CrossFadeAlpha(0f, 0.5f, false);
			BlueBox.CrossFadeAlpha(0f, 0.5f, false);
			Logo.CrossFadeAlpha(0f, 0.5f, false);
			yield return new WaitForSeconds(0.5f);
			LogoCalroDex.CrossFadeAlpha(1f, 0.5f, false);
			yield return new WaitForSeconds(3f);
		}
		else {
			yield return new WaitForSeconds(1f);
		}
		if (PlayerPrefs.GetInt("PillIsOn", 0) == 0) {
			IdlePhoneScreen.alpha = 1f;
			IdlePhoneScreen.interactable = true;
			IdlePhoneScreen.blocksRaycasts = true;
		}
		else {
			IdlePhoneScreen.alpha = 0f;
			IdlePhoneScreen.interactable = false;
			IdlePhoneScreen.blocksRaycasts = false;
			StartCoroutine(EventController_LB.me.EndingForPower());
			yield return new WaitForSeconds(0.5f);
		}

		iTween.ScaleTo(FirstObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", FirstCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "FirstCVAlpha"));

		yield return new WaitForSeconds(0.3f);
		FirstCV.interactable = false;
		FirstCV.blocksRaycasts = false;
		GameController.me.DownTouchStack();
	}

	void FirstCVAlpha(float alpha) {
		FirstCV.alpha = alpha;
	}

	void PlaySFX() {
		// The sound plays only when the SFX setting is 1, and then at half volume.
		if (PlayerPrefsControl.me.GetVars("SFX") == 1) {
			source.PlayOneShot(source.clip, 0.5f);
		}
	}
}
