/*
 * Drives the phone dial pad. Key presses build a number in InputText, and a call fades the pad out
 * and plays a ringing sound. After four seconds the call either starts the emergency event, only
 * once per saved flag, or reports that only emergency numbers work and returns to the pad.
 * Coroutines are started and stopped by name, so a hang-up can cancel a pending HookOffLater and
 * the endless Answered timer before ConnectingToCall restores the pad. Each transition sits
 * between GameController's UpTouchStack and DownTouchStack, and IsOnThePhone stays true from
 * dialing until the pad is back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CallNum : MonoBehaviour
{
    #region Singleton

    public static CallNum me;

    #endregion

    #region UI Elements

    public TextMeshProUGUI ConnectingText;

    public Text InputText;
    public Text TimeText;

    public Button HookOffButton;
    public Button DeleteButton;

    public CanvasGroup DialPadCG;

    /// <summary>
    /// Set when the timer screen starts, so a hang-up knows to stop the chat pop-up; the hang-up
    /// also clears it.
    /// </summary>
    private bool answered;

    #endregion

    #region Sound-related

    public AudioClip NumSFX;
    public AudioClip CallingSFX;
    public AudioClip HookOffSFX;
    public AudioClip NoiseSFX;

    public AudioSource source;

    #endregion

    private void Awake()
    {
        me = this;
    }

    private void Start()
    {
        ConnectingText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));

        ResetText();
    }

    private void Update()
    {
    }

    public void ResetText()
    {
        InputText.text = string.Empty;
    }

    public void DeleteText()
    {
        if (InputText.text.Length > 0)
        {
            // Removes only the last character; an empty field is left as it is.
            InputText.text = InputText.text.Substring(0, InputText.text.Length - 1);
        }
    }

    public void CallNumInput(int num)
    {
        PlayNumSFX();

        // Codes 11 and 22 stand for # and *. Any other value is appended as its decimal text, so
        // the digit buttons must pass 0 to 9.
        if (num == 11)
        {
            InputText.text += "#";
        }
        else if (num == 22)
        {
            InputText.text += "*";
        }
        else
        {
            InputText.text += num;
        }
    }

    public void CallButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            // An empty number does not dial.
            if (InputText.text.Length > 0)
            {
                StartCoroutine("CallToConnecting");
            }
        }
    }

    IEnumerator CallToConnecting()
    {
        MusicAppControl.me.PauseBGM();

        GameController.me.UpTouchStack();
        GameController.me.IsOnThePhone = true;

        // iTween calls PadGroupAlpha by name on this GameObject for every step of the fade, so
        // renaming that method silently breaks the animation.
        iTween.ValueTo(gameObject, iTween.Hash("from", DialPadCG.alpha, "to", 0f, "time", 0.3f, "onupdate", "PadGroupAlpha"));
        UnderBarControl.me.HideBar();

        yield return new WaitForSeconds(0.3f);

        // The pad stops taking input only after the 0.3 s fade has finished.
        DialPadCG.interactable = false;
        DialPadCG.blocksRaycasts = false;
        DeleteButton.interactable = false;
        HookOffButton.gameObject.SetActive(true);

        ConnectingText.text = I2.Loc.ScriptLocalization.Get("LB_EMERGENCY_CON");
        ConnectingText.enabled = true;

        yield return new WaitForSeconds(0.1f);

        PlayCallingSFX();

        GameController.me.DownTouchStack();

        // Runs as its own named coroutine, so HookOffButtonClicked can stop it before the four
        // seconds pass.
        StartCoroutine("HookOffLater");
    }

    public void HookOffButtonEnable()
    {
        HookOffButton.interactable = true;
        PlayHookOffSFX();
    }

    public void HookOffButtonClicked(bool isFromCode = false)
    {
        if (GameController.me.IsTouchAvailable)
        {
            ResetSFX();

            // Both stops are needed. HookOffLater may still be waiting, and Answered loops forever
            // until something stops it.
            StopCoroutine("HookOffLater");
            StopCoroutine("Answered");
            StartCoroutine("ConnectingToCall");
        }
    }

    IEnumerator ConnectingToCall()
    {
        GameController.me.UpTouchStack();

        // Only a call that reached the timer screen has a chat pop-up to close.
        if (answered)
        {
            answered = false;
            ChattingControl.me.PopUpStop();
        }

        HookOffButton.gameObject.SetActive(false);
        ConnectingText.enabled = false;
        TimeText.enabled = false;

        yield return new WaitForSeconds(0.1f);

        DeleteButton.interactable = true;

        DialPadCG.interactable = true;
        DialPadCG.blocksRaycasts = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", DialPadCG.alpha, "to", 1f, "time", 0.3f, "onupdate", "PadGroupAlpha"));
        UnderBarControl.me.ShowBar();

        yield return new WaitForSeconds(0.3f);

        GameController.me.DownTouchStack();
        GameController.me.IsOnThePhone = false;

        MusicAppControl.me.ResumeBGM();
    }

    IEnumerator HookOffLater()
    {
        yield return new WaitForSeconds(4f);

        GameController.me.UpTouchStack();
        ResetSFX();

        // Fires only when the dialed text exactly matches one of these strings and the
        // EmergencyCall flag is still 0. The flag is set to 1 first, so any later call, even to
        // the same number, takes the else branch.
        if ((InputText.text == "112" || InputText.text == "911" || InputText.text == "119" || InputText.text == "999" || InputText.text == "110" || InputText.text == "190")
            && PlayerPrefsControl.me.GetVars("EmergencyCall") == 0)
        {
            PlayerPrefsControl.me.SetVars("EmergencyCall", 1);
            StartCoroutine(EventController_LB.me.Emergency());
            // Answered keeps running after this coroutine ends; only HookOffButtonClicked stops
            // it.
            StartCoroutine("Answered");
        }
        else
        {
            ConnectingText.text = I2.Loc.ScriptLocalization.Get("LB_EMERGENCY_ONLY");
            yield return new WaitForSeconds(1f);
            StartCoroutine("ConnectingToCall");
        }

        GameController.me.DownTouchStack();
    }

    IEnumerator Answered()
    {
        answered = true;

        HookOffButton.gameObject.SetActive(true);
        // The hang-up button is shown but disabled; HookOffButtonEnable turns it on and plays its
        // sound.
        HookOffButton.interactable = false;
        ConnectingText.enabled = false;
        TimeText.enabled = true;
        TimeText.text = "00:00";
        PlayNoiseSFX();

        int seconds = 0;
        int minutes = 0;
        int hours = 0;

        while (true)
        {
            yield return new WaitForSeconds(1f);

            seconds += 1;
            if (seconds == 60)
            {
                seconds = 0;
                minutes += 1;
            }

            if (minutes == 60)
            {
                minutes = 0;
                hours += 1;
            }

            // Shows zero-padded minutes and seconds. For example, 75 ticks read 01:15.
            TimeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    void PadGroupAlpha(float alpha)
    {
        DialPadCG.alpha = alpha;
    }

    #region Sound-related

    /// <summary>
    /// Restores looping and full volume after any playing sound is stopped, because PlayNoiseSFX
    /// lowers the volume to 0.5.
    /// </summary>
    void ResetSFX()
    {
        if (source.isPlaying)
        {
            source.Stop();
        }

        source.loop = true;
        source.volume = 1f;
    }

    /// <summary>
    /// Every sound here plays only while the SFX preference is 1. Key clicks use a 0.05 volume
    /// scale on top of whatever the source is already playing.
    /// </summary>
    void PlayNumSFX()
    {
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.PlayOneShot(NumSFX, 0.05f);
        }
    }

    void PlayCallingSFX()
    {
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.PlayOneShot(CallingSFX);
        }
    }

    void PlayNoiseSFX()
    {
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            // Noise and hook-off use the source's own clip, so they repeat whenever loop is true,
            // the state ResetSFX leaves it in.
            source.clip = NoiseSFX;
            source.volume = 0.5f;
            source.Play();
        }
    }

    void PlayHookOffSFX()
    {
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.clip = HookOffSFX;
            source.Play();
        }
    }

    #endregion
}
