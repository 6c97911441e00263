using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementControl : MonoBehaviour
{
    /// <summary>
    /// Singleton assigned in Awake; MousePos writes PosOfTouch through it, so this object must be
    /// awake before any pointer press arrives.
    /// </summary>
    public static AchievementControl me;

    [HideInInspector]
    public Vector2 PosOfTouch;
    [HideInInspector]
    public int passNumForPassCode;
    public int passNumForPassCode2;
    public Image Right;
    public Image Wrong;
    /// <summary>
    /// Set by RightOrWrong and cleared at the end of RightIE or WrongIE, about 0.7 seconds later;
    /// while true, AchievedOrNot ignores every call.
    /// </summary>
    bool isOXOn;
    public CanvasGroup ReportCG;
    /// <summary>
    /// Guards OnWidget and OffWidget so the touch stack is raised once per opening and lowered once
    /// per closing.
    /// </summary>
    bool isReportOn;
    /// <summary>
    /// Number passed to the OnWidget call that last opened the popup.
    /// </summary>
    public int ReportNum;
    public TMPro.TextMeshProUGUI ReportText;
    public AudioSource source;

    void Awake()
    {
        me = this;
    }

    private void Start()
    {
        // A zero duration hides both marks at once so nothing shows before the first answer.
        Right.CrossFadeAlpha(0, 0, false);
        Wrong.CrossFadeAlpha(0, 0, false);

        // Assigned in Start, so these values replace anything set in the inspector.
        passNumForPassCode = 1105;
        passNumForPassCode2 = 511;

        // The popup starts hidden and lets clicks pass through, matching isReportOn being false.
        ReportCG.alpha = 0;
        ReportCG.interactable = false;
        ReportCG.blocksRaycasts = false;
        isReportOn = false;
    }

    public void AchievedOrNot(int num, bool isThisFromLawPad = false)
    {
        //TodoApp들 딱 정답
        if (PlayerPrefsControl.me.GetVars("ToDoInstalled") == 1 && isOXOn == false && GameController.me.HeWillCallAgain == false)
        {
            // Stays false unless a case below finds its required flag set to 1.
            bool isRight = false;
            switch (num)
            {
                // Cases 1 to 6, 61 and 62 only check one profile flag each and have no side
                // effects.
                case 1:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 2:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 3:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie2") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 4:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie2") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 5:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie2") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 6:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie3") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 61:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie3") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 62:
                    if (PlayerPrefsControl.me.GetVars("ProfileOfDickie3") == 1)
                    {
                        isRight = true;
                    }
                    break;
                //Terror

                case 7:

                    // Only true answers get here. The message runs when Fourth, read straight from
                    // Unity PlayerPrefs, is 0, or is 1 and the call came from the law pad. For
                    // example, with Fourth = 1 and isThisFromLawPad false, the answer is still
                    // right but no message starts. The SMS flag check keeps the message from
                    // starting twice.
                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            if (PlayerPrefsControl.me.GetVars("SMSForLocation") == 0)
                            {
                                StartCoroutine(EventController_LB.me.MessageFromManForLocation());
                            }
                        }
                    }
                    break;
                case 8:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            if (PlayerPrefsControl.me.GetVars("SMSForEmma") == 0)
                            {
                                StartCoroutine(EventController_LB.me.MessageFromManForEmma());
                            }
                        }
                    }
                    break;
                case 9:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            if (PlayerPrefsControl.me.GetVars("SMSForRiot") == 0)
                            {
                                StartCoroutine(EventController_LB.me.MessageFromManForRiot());
                            }
                        }
                    }
                    break;
                case 10:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            // Cases 10 and 11 each mark their own half before testing both halves.
                            // Whichever of the two arrives second, in either order, starts
                            // SMSForApp, provided SMSForApps is still 0.
                            PlayerPrefsControl.me.SetVars("GmailClicked", 2);
                            if (PlayerPrefsControl.me.GetVars("TeleClicked") == 2 && PlayerPrefsControl.me.GetVars("GmailClicked") == 2)
                            {
                                if (PlayerPrefsControl.me.GetVars("SMSForApps") == 0)
                                {
                                    StartCoroutine(EventController_LB.me.SMSForApp());
                                }
                            }
                        }
                    }
                    break;
                case 11:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            PlayerPrefsControl.me.SetVars("TeleClicked", 2);
                            if (PlayerPrefsControl.me.GetVars("TeleClicked") == 2 && PlayerPrefsControl.me.GetVars("GmailClicked") == 2)
                            {
                                if (PlayerPrefsControl.me.GetVars("SMSForApps") == 0)
                                {
                                    StartCoroutine(EventController_LB.me.SMSForApp());
                                }
                            }
                        }
                    }
                    break;
                case 12:
                    // Case 12 needs the same evidence flag but starts no message.
                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;
                    }
                    break;

                    //일출
                case 13:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            if (PlayerPrefsControl.me.GetVars("SMSForNumber") == 0)
                            {
                                StartCoroutine(EventController_LB.me.SMSForNumber());
                            }
                        }
                    }
                    break;
                case 14:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            // Cases 14 and 15 pair up like cases 10 and 11. FBAllAchieved starts
                            // once both PartyFound and CommentFound are 2 and SMSForPartyNComment
                            // is still 0.
                            PlayerPrefsControl.me.SetVars("PartyFound", 2);
                            if (PlayerPrefsControl.me.GetVars("SMSForPartyNComment") == 0 && PlayerPrefsControl.me.GetVars("PartyFound") == 2 && PlayerPrefsControl.me.GetVars("CommentFound") == 2)
                            {
                                StartCoroutine(EventController_LB.me.FBAllAchieved());
                            }
                        }
                    }
                    break;
                case 15:

                    if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
                    {
                        isRight = true;

                        if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                        {
                            PlayerPrefsControl.me.SetVars("CommentFound", 2);
                            if (PlayerPrefsControl.me.GetVars("SMSForPartyNComment") == 0 && PlayerPrefsControl.me.GetVars("PartyFound") == 2 && PlayerPrefsControl.me.GetVars("CommentFound") == 2)
                            {
                                StartCoroutine(EventController_LB.me.FBAllAchieved());
                            }
                        }
                    }
                    break;

                //프라이빗픽쳐
                case 16:
                    
                    // Cases 16, 17 to 19 and 21 each test a single flag with no side effects.
                    if (PlayerPrefsControl.me.GetVars("WhatIsPrivatePicPass") == 1)
                    {
                        isRight = true;
                    }
                    break;

                //트위터
                case 17:
                    if (PlayerPrefsControl.me.GetVars("WhatIsGathering") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 18:
                    if (PlayerPrefsControl.me.GetVars("WhatIsGathering") == 1)
                    {
                        isRight = true;
                    }
                    break;
                case 19:
                    if (PlayerPrefsControl.me.GetVars("WhatIsGathering") == 1)
                    {
                        isRight = true;
                    }
                    break;
                    //일몰
                case 21:
                    if (PlayerPrefsControl.me.GetVars("WhatIsNumber") == 1)
                    {
                        isRight = true;
                    }
                    break;
                    //FB로그인
                case 22:
                    // Right answers to 22 and 23 set EmailFound and PassCodeFound to 2
                    // respectively; a wrong answer leaves them untouched.
                    if (PlayerPrefsControl.me.GetVars("FBLogin") == 1)
                    {
                        isRight = true;
                        PlayerPrefsControl.me.SetVars("EmailFound", 2);
                    }
                    break;
                case 23:
                    if (PlayerPrefsControl.me.GetVars("FBLogin") == 1)
                    {
                        isRight = true;
                        PlayerPrefsControl.me.SetVars("PassCodeFound", 2);
                    }
                    break;
                //트위터 로그인
                case 25:
                    // Cases 25 and 26 mirror 22 and 23 for the Twitter login, setting IDFound and
                    // TwitterPassCodeFound.
                    if (PlayerPrefsControl.me.GetVars("TwitterLogin") == 1)
                    {
                        isRight = true;
                        PlayerPrefsControl.me.SetVars("IDFound", 2);
                    }
                    break;
                case 26:
                    if (PlayerPrefsControl.me.GetVars("TwitterLogin") == 1)
                    {
                        isRight = true;
                        PlayerPrefsControl.me.SetVars("TwitterPassCodeFound", 2);
                    }
                    break;
            }

            // Items 7 to 15 use the same Fourth and law-pad test as their cases, so the reaction
            // matches whether a message could have started.
            if(num >= 7 && num <= 15)
            {
                if (PlayerPrefs.GetInt("Fourth", 0) == 0 || (PlayerPrefs.GetInt("Fourth", 0) == 1 && isThisFromLawPad == true))
                {
                    if (isRight)
                    {
                        SavePointControl.me.TempSaveStats();
                        ToDoAppControl.me.ToDoAchieve(num);
                        RightOrWrong(true);
                    }
                    else
                    {
                        TopBarControl.me.X_CountFunc(false);
                        RightOrWrong(false);
                    }
                }
                else
                {
                    if (isRight)
                    {
                        NotificationController.me.TerrorInput(num);
                        RightOrWrong(true);
                    }
                    else
                    {
                        TopBarControl.me.X_CountFunc(false);
                        RightOrWrong(false);
                    }
                }
            }
            else if(num == 16 || num == 21 || num == 23 || num == 26)
            {
                // For 16, 21, 23 and 26 no mark is shown and a wrong answer is neither counted nor
                // shown.
                if (isRight)
                {
                    SavePointControl.me.TempSaveStats();
                    ToDoAppControl.me.ToDoAchieve(num);
                }
            }
            else
            {
                // Covers cases 1 to 6, 61, 62, 17 to 19, 22, 25 and any unlisted number.
                if (isRight)
                {
                    SavePointControl.me.TempSaveStats();
                    ToDoAppControl.me.ToDoAchieve(num);
                    RightOrWrong(true);
                }
                else
                {
                    TopBarControl.me.X_CountFunc(false);
                    RightOrWrong(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the check mark and starts the event without any of the gates that AchievedOrNot
    /// applies.
    /// </summary>
    public void DeathToDickey()
    {
        NotificationController.me.DeathInput();
        RightOrWrong(true);
        StartCoroutine(EventController_LB.me.DeathToDickey());
    }

    /// <summary>
    /// Plays the sound, then restarts the matching animation from the touch point. The two
    /// coroutines are started by name, which is what lets StopCoroutine with a string stop them.
    /// Stopping both and zeroing alpha first means a quick second answer restarts the mark instead
    /// of overlapping it. The mark is placed 2 units above the touch.
    /// </summary>
    public void RightOrWrong(bool isRight)
    {
        PlaySFX();
        isOXOn = true;
        if (isRight)
        {
            StopCoroutine("RightIE");
            StopCoroutine("WrongIE");
            Right.CrossFadeAlpha(0, 0, false);
            Right.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(PosOfTouch.x, PosOfTouch.y + 2f);
            StartCoroutine("RightIE");

        }
        else
        {
            StopCoroutine("RightIE");
            StopCoroutine("WrongIE");
            Wrong.CrossFadeAlpha(0, 0, false);
            Wrong.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(PosOfTouch.x, PosOfTouch.y + 2f);
            StartCoroutine("WrongIE");
        }
    }   

    /// <summary>
    /// The mark fades in over 0.2 s while moving 3 units down. After a 0.4 s wait, it moves 8 units
    /// up from where it then is, ending 5 above its start, and fades out over 0.25 s. Each target y
    /// is read from anchoredPosition when the tween starts, but iTween applies it as a local
    /// position. isOXOn clears 0.7 s after the start.
    /// </summary>
    IEnumerator RightIE()
    {
        Right.CrossFadeAlpha(1, 0.2f, false);
        iTween.MoveTo(Right.gameObject, iTween.Hash("y", Right.gameObject.GetComponent<RectTransform>().anchoredPosition.y - 3f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.4f);
        iTween.MoveTo(Right.gameObject, iTween.Hash("y", Right.gameObject.GetComponent<RectTransform>().anchoredPosition.y + 8f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        Right.CrossFadeAlpha(0, 0.25f, false);
        yield return new WaitForSeconds(0.3f);
        isOXOn = false;
    }

    /// <summary>
    /// Same timing and offsets as RightIE, applied to the cross mark.
    /// </summary>
    IEnumerator WrongIE()
    {
        Wrong.CrossFadeAlpha(1, 0.2f, false);
        iTween.MoveTo(Wrong.gameObject, iTween.Hash("y", Wrong.gameObject.GetComponent<RectTransform>().anchoredPosition.y - 3f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(0.4f);
        iTween.MoveTo(Wrong.gameObject, iTween.Hash("y", Wrong.gameObject.GetComponent<RectTransform>().anchoredPosition.y + 8f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        Wrong.CrossFadeAlpha(0, 0.25f, false);
        yield return new WaitForSeconds(0.3f);
        isOXOn = false;
    }

    /// <summary>
    /// Acts only while the popup is open, so extra calls never lower the touch stack twice.
    /// </summary>
    public void OffWidget()
    {
        if(isReportOn == true)
        {
            GameController.me.DownTouchStack();
            isReportOn = false;
            ReportCG.alpha = 0;
            ReportCG.interactable = false;
            ReportCG.blocksRaycasts = false;
        }
    }

    public void OnWidget(int num)
    {
        // Opens only when touch is allowed and no call is in progress. The font is loaded from
        // Resources by the path stored under the TMP_FONT localization key, so the current
        // language applies on every opening. The popup is placed 9 units above the touch point.
        if(isReportOn == false && GameController.me.IsTouchAvailable == true && GameController.me.IsOnThePhone == false)
        {
            GameController.me.UpTouchStack();
            ReportNum = num;
            isReportOn = true;

            ReportCG.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(PosOfTouch.x, PosOfTouch.y + 9f);
            ReportText.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
            ReportText.text = I2.Loc.ScriptLocalization.Get("LB_POPLAW");
            ReportCG.alpha = 1;
            ReportCG.interactable = true;
            ReportCG.blocksRaycasts = true;
        }
    }

    public void ReportButtonClicked()
    {
        // Closing first lowers the touch stack before the law pad is shown.
        OffWidget();
        LawPadControl.me.ShowPad();
    }

    void PlaySFX()
    {
        // Plays only when the SFX setting is 1; Stop cuts any earlier sound before the source's
        // own clip plays once.
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.Stop();
            source.PlayOneShot(source.clip, 1f);
        }
    }
}
