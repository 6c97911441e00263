/*
 * Shows a modal alarm popup over the game in one of two layouts: a single large Okay button with
 * the alarm sound (PopUp), or small Okay and Cancel buttons with a bar and no sound
 * (PopUpforEnding). Opening raises the GameController touch stack, and each click handler hides
 * the CanvasGroup and lowers it again. The button pressed in the ending layout is stored in
 * WhichButtonNoneOkayCancel so it can be read after IsOn turns false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Linq; // for array
using I2.Loc;

public class AlarmControl : MonoBehaviour {
    public static AlarmControl me;
    public TextMeshProUGUI OkayBigText, OkaySmallText, CancelText;
    public CanvasGroup AlarmCV;
    public TextMeshProUGUI Content;
    public GameObject Okay, OkaySmall, CancelSmall;
    public Image Bar;
    public bool IsOn;
    /// <summary>
    /// Holds 0 until a button of the ending layout is pressed: OKSmallClicked sets 1 and
    /// CancelClicked sets 2. OKClicked leaves it unchanged, and every new popup clears it to 0.
    /// </summary>
    public int WhichButtonNoneOkayCancel;
    public AudioClip AlarmSFX;
    public AudioSource source;
    void Awake() {
        me = this;
    }

    // Use this for initialization
    void Start() {
        // The font asset is loaded from Resources by the name in the localized "TMP_FONT" entry,
        // so each language can use its own font. Every label here does the same.
        OkayBigText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        OkayBigText.text = ScriptLocalization.Get("LB_ALARM_OKAY");

        OkaySmallText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        OkaySmallText.text = ScriptLocalization.Get("LB_ALARM_OKAY");

        CancelText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        CancelText.text = ScriptLocalization.Get("LB_ALARM_CANCEL");

        Content.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
    }
    /// <summary>
    /// Hides all three buttons and the bar and clears the stored choice, so a popup shows only the
    /// parts its own method turns back on.
    /// </summary>
    void ResetAllSettings() {
        WhichButtonNoneOkayCancel = 0;
        Okay.SetActive(false);
        OkaySmall.SetActive(false);
        CancelSmall.SetActive(false);
        Bar.enabled = false;
    }
    public void PopUp(string mContent) {
        ResetAllSettings();
        // Each popup raises the touch stack once and each click handler lowers it once, so every
        // opening needs exactly one matching click to keep the stack level.
        GameController.me.UpTouchStack();
        PlayAlarmSFX();
        IsOn = true;
        // Reloading the font on every popup means a language change made after Start still applies
        // to the message text.
        Content.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        Content.text = mContent;
        Okay.SetActive(true);
        AlarmCV.alpha = 1;
        AlarmCV.blocksRaycasts = true;
        AlarmCV.interactable = true;
        // Forces the layout to rebuild now, so the new text is sized before the popup appears.
        Canvas.ForceUpdateCanvases();
    }
    public void PopUpforEnding(string mContent) {
        ResetAllSettings();
        GameController.me.UpTouchStack();
        IsOn = true;
        Content.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        Content.text = mContent;
        OkaySmall.SetActive(true);
        CancelSmall.SetActive(true);
        Bar.enabled = true;
        AlarmCV.alpha = 1;
        AlarmCV.blocksRaycasts = true;
        AlarmCV.interactable = true;
        Canvas.ForceUpdateCanvases();
    }
    public void OKClicked() {
        ResetSFX();
        AlarmCV.alpha = 0;
        AlarmCV.blocksRaycasts = false;
        AlarmCV.interactable = false;
        IsOn = false;
        Canvas.ForceUpdateCanvases();
        GameController.me.DownTouchStack();
    }
    public void OKSmallClicked() {
        ResetSFX();
        AlarmCV.alpha = 0;
        AlarmCV.blocksRaycasts = false;
        AlarmCV.interactable = false;
        IsOn = false;
        Canvas.ForceUpdateCanvases();
        // Records choice 1 for reading once the popup is closed.
        WhichButtonNoneOkayCancel = 1;
        GameController.me.DownTouchStack();
    }
    public void CancelClicked() {
        ResetSFX();
        AlarmCV.alpha = 0;
        AlarmCV.blocksRaycasts = false;
        AlarmCV.interactable = false;
        IsOn = false;
        Canvas.ForceUpdateCanvases();
        WhichButtonNoneOkayCancel = 2;
        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// Cuts off the alarm sound if it is still playing when the popup closes, because PlayOneShot
    /// sounds on this source stop with Stop().
    /// </summary>
    void ResetSFX() {
        if (source.isPlaying) {
            source.Stop();
        }
            source.loop = false;
    }
    void PlayAlarmSFX() {
        // The sound plays only when the "SFX" setting is exactly 1; any other value keeps the
        // popup silent.
        if (PlayerPrefsControl.me.GetVars("SFX") == 1) {
            source.PlayOneShot(AlarmSFX, 0.5f);
        }
    }
}
