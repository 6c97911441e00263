/*
 * Slides a red button panel in and out and watches the in-game clock for story triggers. Every
 * frame, Update compares ClockController's time with fixed moments; when the stored flags allow
 * it, it sets the flag before starting the matching EventController_LB coroutine, so each trigger
 * fires once. After a fixed moment, pressing the red button starts an ending, clears the save list
 * and loops random clips until StopSFX is called. The time button moves the clock forward one
 * minute per press.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RedButtonControl : MonoBehaviour
{
    public static RedButtonControl me;

    public Button ArrowButton;
    public Button RedButton;
    public Image BackButtonImage;
    public Sprite UpSprite;
    public Sprite DownSprite;

    public CanvasGroup RedButtonCV;

    /// <summary>
    /// True only after the show slide completes, and false as soon as a hide starts;
    /// RedButtonClicked ignores presses while it is false.
    /// </summary>
    private bool isOn;

    public AudioClip[] FartClip;
    public AudioSource source;

    void Awake()
    {
        me = this;
    }

    void Update()
    {
        // Checked every frame; setting the flag to 1 before starting the event keeps it from
        // starting again on the next frame.
        if (System.DateTime.Compare(ClockController.me.GetDateTime(), new System.DateTime(2014, 11, 4, 21, 33, 0)) >= 0)
        {
            if (PlayerPrefsControl.me.GetVars("MainLock") == 0 && PlayerPrefsControl.me.GetVars("SMSForGandi") == 0)
            {
                PlayerPrefsControl.me.SetVars("SMSForGandi", 1);
                StartCoroutine(EventController_LB.me.SMSForGandi());
            }
        }

        if (System.DateTime.Compare(ClockController.me.GetDateTime(), new System.DateTime(2014, 11, 6, 0, 0, 0)) >= 0)
        {
            // Fires only when the stored call state is exactly 2; the panel is hidden before the
            // ending event starts.
            if (PlayerPrefsControl.me.GetVars("BluetoothConnectCall") == 2 && PlayerPrefsControl.me.GetVars("EndingForNothing") == 0)
            {
                PlayerPrefsControl.me.SetVars("EndingForNothing", 1);
                HideButton();
                StartCoroutine(EventController_LB.me.EndingForNothing());
            }
        }
    }

    public void EnableRedButton()
    {
        RedButtonCV.interactable = true;
        RedButtonCV.blocksRaycasts = true;
        RedButtonCV.alpha = 1f;
        ShowButton();
    }

    public void ShowButton()
    {
        StartCoroutine("ShowButtonIE");
    }

    public void HideButton()
    {
        StartCoroutine("HideButtonIE");
    }

    IEnumerator ShowButtonIE()
    {
        GameController.me.UpTouchStack();

        // Local x 0 is the shown position and local x 58 the hidden one.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f,
                                              "islocal", true,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));
        yield return new WaitForSeconds(0.3f);

        isOn = true;

        GameController.me.DownTouchStack();
    }

    IEnumerator HideButtonIE()
    {
        GameController.me.UpTouchStack();

        isOn = false;

        iTween.MoveTo(gameObject, iTween.Hash("x", 58f,
                                              "islocal", true,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));
        yield return new WaitForSeconds(0.3f);

        GameController.me.DownTouchStack();
    }

    public void ArrowButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            if (isOn)
            {
                HideButton();
            }
            else
            {
                ShowButton();
            }
        }
    }

    public void TimeButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            ClockController.me.SetDateTime(ClockController.me.GetDateTime().AddMinutes(1d));
        }
    }

    public void RedButtonClicked()
    {
        // Presses are ignored while a touch is blocked, the panel is hidden or a call is in
        // progress.
        if (GameController.me.IsTouchAvailable && isOn && !GameController.me.IsOnThePhone)
        {
            StartCoroutine(RedButtonDownUpIE());
        }
    }

    IEnumerator RedButtonDownUpIE()
    {
        GameController.me.UpTouchStack();
        // The down sprite shows for 0.3 seconds; the touch stack is lowered before the ending
        // check, so the steps that follow do not hold input.
        BackButtonImage.sprite = DownSprite;
        yield return new WaitForSeconds(0.3f);
        BackButtonImage.sprite = UpSprite;

        GameController.me.DownTouchStack();

        if (System.DateTime.Compare(ClockController.me.GetDateTime(), new System.DateTime(2014, 11, 5, 0, 0, 0)) >= 0)
        {
            // The ending runs once: its flag is set to 1, SavePointControl's save list is emptied,
            // and the looping sound starts.
            if (PlayerPrefsControl.me.GetVars("EndingCallFromManForButton") == 0)
            {
                HideButton();
                StartCoroutine("PlaySFX");

                SavePointControl.me.SaveList.Clear();

                PlayerPrefsControl.me.SetVars("EndingCallFromManForButton", 1);
                StartCoroutine(EventController_LB.me.EndingForButton());
            }
        }
    }

    IEnumerator PlaySFX()
    {
        while (true)
        {
            // Random.Range with ints excludes the upper bound, so rand is always below
            // FartClip.Length.
            int rand = Random.Range(0, FartClip.Length);

            // The SFX setting is read on every pass, so turning it off mutes later clips without
            // ending the loop, which repeats every 2 seconds until StopSFX.
            if (PlayerPrefsControl.me.GetVars("SFX") == 1)
            {
                source.PlayOneShot(FartClip[rand], 1f);
            }

            yield return new WaitForSeconds(2f);
        }
    }

    public void StopSFX()
    {
        // Works because PlaySFX was started by name with StartCoroutine("PlaySFX").
        StopCoroutine("PlaySFX");
    }
}
