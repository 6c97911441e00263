/*
 * Runs the social app screen. Start shrinks it to 0.7 scale and fills the header. AppStart builds
 * the feed text once, shows either the feed or a passcode panel, and grows and fades the app in;
 * AppStop reverses that animation. DismissPassCode reveals the feed after the code is entered, and
 * the button handlers open or close the key pad and fire the login event from EventController_LB
 * while FBLogin is 0. AppStart, AppStop and DismissPassCode each run their animation between
 * UpTouchStack and DownTouchStack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FacebookAppControl : MonoBehaviour
{
    #region Singleton

    public static FacebookAppControl me;

    #endregion

    #region UI Elements

    public TextMeshProUGUI NameOfDickey;

    public CanvasGroup AppCV;
    public CanvasGroup ContentCV;
    public CanvasGroup PassCodeCV;
    public GameObject PassCodeObject;

    /// <summary>
    /// Guards ContentListUp, so the feed text and its sizes are built only on this component's
    /// first AppStart.
    /// </summary>
    private bool contentListUpDone = false;

    public TextMeshProUGUI LoginText;

    public TextMeshProUGUI EmailAddressText;
    public TextMeshProUGUI HintText;

    public TextMeshProUGUI NewsTitle;
    public TextMeshProUGUI NewsDate;
    public TextMeshProUGUI NewsOpinion;
    public LayoutElement NewsOpinionContainer;
    public TextMeshProUGUI NewsContent;
    public LayoutElement NewsContainer;

    public TextMeshProUGUI News2Title;
    public TextMeshProUGUI News2Date;
    public TextMeshProUGUI News2Content;
    public LayoutElement News2Container;

    public TextMeshProUGUI Comment1;
    public LayoutElement CommentContainer1;
    public TextMeshProUGUI Comment2;
    public LayoutElement CommentContainer2;
    public TextMeshProUGUI Comment3;
    public LayoutElement CommentContainer3;
    public TextMeshProUGUI Comment4;
    public LayoutElement CommentContainer4;

    public TextMeshProUGUI PartyTitle;
    public TextMeshProUGUI PartyDate;
    public TextMeshProUGUI PartyContent;
    public LayoutElement PartyContainer;

    public TextMeshProUGUI ConcertTitle;
    public TextMeshProUGUI ConcertDate;
    public TextMeshProUGUI ConcertContentMotto;
    public LayoutElement ConcertContainerMotto;
    public TextMeshProUGUI ConcertContentLoc;
    public LayoutElement ConcertContainerLoc;

    public TextMeshProUGUI StatusTitle;
    public TextMeshProUGUI StatusDate;
    public TextMeshProUGUI StatusText;
    public LayoutElement StatusContainer;

    /// <summary>
    /// Height given to one rendered line. Every resized text block gets lineHeight times its line
    /// count.
    /// </summary>
    readonly float lineHeight = 8f;

    #endregion

    private void Awake()
    {
        me = this;
    }

    private void Start()
    {
        LoginText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        LoginText.text = I2.Loc.ScriptLocalization.Get("LB_TWITTER_LOGIN");

        // Starting at 0.7 matches the scale AppStop shrinks to, so the first open animates exactly
        // like later ones.
        gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        NameOfDickey.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        NameOfDickey.text = EventController_LB.me.nameOfMe;
    }

    public void FaceAppStart()
    {
        StartCoroutine("AppStart");
    }

    IEnumerator AppStart()
    {
        // Raised before anything changes and lowered after the 0.3 s animation, so it covers the
        // whole opening.
        GameController.me.UpTouchStack();

        yield return new WaitForSeconds(0.1f);

        AppCV.interactable = true;
        AppCV.blocksRaycasts = true;

        // Refreshed on every open, because the EmailFound flag can change between opens.
        UpdateEmailAddressText();

        if (contentListUpDone == false)
        {
            ContentListUp();
        }

        // A PassCodeFound value of 2 opens straight into the feed. Any other value shows the
        // passcode panel over a hidden feed that takes no input.
        if (PlayerPrefsControl.me.GetVars("PassCodeFound") == 2)
        {
            ContentCV.alpha = 1f;
            ContentCV.blocksRaycasts = true;
            ContentCV.interactable = true;
            PassCodeCV.alpha = 0f;
            PassCodeCV.blocksRaycasts = false;
            PassCodeCV.interactable = false;
        }
        else
        {
            ContentCV.alpha = 0f;
            ContentCV.blocksRaycasts = false;
            ContentCV.interactable = false;
            PassCodeCV.alpha = 1f;
            PassCodeCV.blocksRaycasts = true;
            PassCodeCV.interactable = true;
            // Undoes the 1.3 scale that DismissPassCode animates to, so a panel shown again
            // appears at normal size.
            PassCodeObject.transform.localScale = new Vector3(1f, 1f, 1f);

            // Hides the hint only while FBHintShown is still 0. Once ShowHint has stored 2, the
            // hint stays visible on later opens.
            HideHints();
        }

        // Scale and fade both run for 0.3 s, and the wait below matches it. As a result,
        // liveScreen and the bottom bar change only after the app is fully shown.
        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
        iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));

        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.FACEBOOK;
        UnderBarControl.me.ShowBar();

        GameController.me.DownTouchStack();
    }

    public void FaceAppStop()
    {
        StartCoroutine("AppStop");
    }

    IEnumerator AppStop()
    {
        GameController.me.UpTouchStack();

        // Shrinks over 0.3 s while fading out in 0.2 s, so the app is already invisible before it
        // finishes shrinking.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));

        // The bar and key pad are hidden at the start of closing, not after the animation.
        UnderBarControl.me.HideBar();
        KeyPadControl.me.HidePad();

        yield return new WaitForSeconds(0.3f);
        // The group keeps blocking raycasts during the animation and lets input through only after
        // the wait.
        AppCV.interactable = false;
        AppCV.blocksRaycasts = false;

        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// The caller must run this with StartCoroutine. The feed becomes usable at once while the
    /// passcode panel swells to 1.3 and fades out above it. The panel stops taking input only when
    /// the 0.3 s wait ends.
    /// </summary>
    public IEnumerator DismissPassCode()
    {
        GameController.me.UpTouchStack();

        ContentCV.alpha = 1f;
        ContentCV.blocksRaycasts = true;
        ContentCV.interactable = true;

        iTween.ScaleTo(PassCodeObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        // The tween targets this GameObject but names PassCodeGroupAlpha as its callback, so it
        // changes the passcode group's alpha, not the app's.
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "PassCodeGroupAlpha"));

        // Refreshes the bottom bar for the feed that is now showing and closes the key pad.
        UnderBarControl.me.UpdateBarState();
        KeyPadControl.me.HidePad();

        yield return new WaitForSeconds(0.3f);

        PassCodeCV.interactable = false;
        PassCodeCV.blocksRaycasts = false;

        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// iTween calls this by name as an onupdate callback, so it must keep this name for the app
    /// fades to work.
    /// </summary>
    void AppGroupAlpha(float alpha)
    {
        AppCV.alpha = alpha;
    }

    /// <summary>
    /// iTween calls this by name from DismissPassCode's fade.
    /// </summary>
    void PassCodeGroupAlpha(float alpha)
    {
        PassCodeCV.alpha = alpha;
    }

    void UpdateEmailAddressText()
    {
        // The real address appears only when EmailFound is 2; any other value shows a localized
        // placeholder.
        if (PlayerPrefsControl.me.GetVars("EmailFound") == 2)
        {
            EmailAddressText.text = EventController_LB.me.emailOfMe;

        }
        else
        {
            EmailAddressText.text = I2.Loc.ScriptLocalization.Get("LB_FB_EMAILADDRESS");
        }
    }

    public void EmailButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            // The login event fires only while FBLogin is 0; this method never changes that flag.
            if (PlayerPrefsControl.me.GetVars("FBLogin") == 0)
            {
                EventController_LB.me.FacebookLoginEvent();
            }

            // Tapping the address field closes the key pad, while the passcode field below opens
            // it.
            KeyPadControl.me.HidePad();
        }
    }

    public void PassCodeButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            if (PlayerPrefsControl.me.GetVars("FBLogin") == 0)
            {
                EventController_LB.me.FacebookLoginEvent();
            }

            KeyPadControl.me.ShowPad();
        }
    }

    /// <summary>
    /// Loads the font before setting the text, then stores FBHintShown as 2, which is the value
    /// HideHints treats as already shown.
    /// </summary>
    public void ShowHint()
    {
        HintText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        HintText.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_1");

        HintText.enabled = true;

        PlayerPrefsControl.me.SetVars("FBHintShown", 2);
    }

    void HideHints()
    {
        if (PlayerPrefsControl.me.GetVars("FBHintShown") == 0)
        {
            HintText.enabled = false;
        }
    }

    void ContentListUp()
    {
        // Set first, so every later AppStart skips the rebuild.
        contentListUpDone = true;

        // Titles use the pixel font only for English. Other languages use the regular localized
        // font, which every body text and comment below uses in all languages.
        if (I2.Loc.LocalizationManager.CurrentLanguage == "English")
        {
            NewsTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
            News2Title.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
            PartyTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
            ConcertTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
            StatusTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT_PIXEL"));
        }
        else
        {
            NewsTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
            News2Title.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
            PartyTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
            ConcertTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
            StatusTitle.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        }

        NewsOpinion.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        NewsContent.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        News2Content.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        Comment1.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        Comment2.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        Comment3.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        Comment4.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        PartyContent.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        ConcertContentMotto.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        ConcertContentLoc.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        StatusText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));

        NewsTitle.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_LINE1");
        NewsDate.text = "14.10.05.";
        NewsOpinion.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_0");
        // Lays out the new text right away, so the line count read next matches it rather than the
        // previous text. The container's preferred height and the text rect are then both set to
        // lineHeight times that count; for example, 3 lines give 24, which lets the enclosing
        // layout size the block to its wrapped text.
        NewsOpinion.ForceMeshUpdate();
        TMP_TextInfo ti1 = NewsOpinion.GetTextInfo(NewsOpinion.text);
        int lc1 = ti1.lineCount;
        NewsOpinionContainer.preferredHeight = lineHeight * lc1;
        NewsOpinion.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc1);

        // Each block below repeats the same four steps: set the text, lay it out, read its line
        // count, then size both the LayoutElement and the text rect. A new block needs all four,
        // or it keeps a stale height.
        NewsContent.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_0_1");
        NewsContent.ForceMeshUpdate();
        TMP_TextInfo ti2 = NewsContent.GetTextInfo(NewsContent.text);
        int lc2 = ti2.lineCount;
        NewsContainer.preferredHeight = lineHeight * lc2;
        NewsContent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc2);

        News2Title.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_LINE2");
        News2Date.text = "14.10.20.";
        News2Content.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_3");
        News2Content.ForceMeshUpdate();
        TMP_TextInfo ti3 = News2Content.GetTextInfo(News2Content.text);
        int lc3 = ti3.lineCount;
        News2Container.preferredHeight = lineHeight * lc3;
        News2Content.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc3);

        // The four comments are sized one by one, each in its own container.
        Comment1.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_4_1");
        Comment1.ForceMeshUpdate();
        TMP_TextInfo ti4 = Comment1.GetTextInfo(Comment1.text);
        int lc4 = ti4.lineCount;
        CommentContainer1.preferredHeight = lineHeight * lc4;
        Comment1.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc4);

        Comment2.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_4_2");
        Comment2.ForceMeshUpdate();
        TMP_TextInfo ti5 = Comment2.GetTextInfo(Comment2.text);
        int lc5 = ti5.lineCount;
        CommentContainer2.preferredHeight = lineHeight * lc5;
        Comment2.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc5);

        Comment3.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_4_3");
        Comment3.ForceMeshUpdate();
        TMP_TextInfo ti6 = Comment3.GetTextInfo(Comment3.text);
        int lc6 = ti6.lineCount;
        CommentContainer3.preferredHeight = lineHeight * lc6;
        Comment3.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc6);

        Comment4.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_4_4");
        Comment4.ForceMeshUpdate();
        TMP_TextInfo ti7 = Comment4.GetTextInfo(Comment4.text);
        int lc7 = ti7.lineCount;
        CommentContainer4.preferredHeight = lineHeight * lc7;
        Comment4.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc7);

        PartyTitle.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_LINE3");
        PartyDate.text = "14.10.21";
        PartyContent.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_2_1");
        PartyContent.ForceMeshUpdate();
        TMP_TextInfo ti8 = PartyContent.GetTextInfo(PartyContent.text);
        int lc8 = ti8.lineCount;
        PartyContainer.preferredHeight = lineHeight * lc8;
        PartyContent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc8);

        // The concert post has two body blocks, a motto and a location, and each is measured and
        // sized separately.
        ConcertTitle.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_LINE4");
        ConcertDate.text = "14.10.26";
        ConcertContentMotto.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_5_1");
        ConcertContentMotto.ForceMeshUpdate();
        TMP_TextInfo ti9 = ConcertContentMotto.GetTextInfo(ConcertContentMotto.text);
        int lc9 = ti9.lineCount;
        ConcertContainerMotto.preferredHeight = lineHeight * lc9;
        ConcertContentMotto.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc9);

        ConcertContentLoc.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_5_2");
        ConcertContentLoc.ForceMeshUpdate();
        TMP_TextInfo ti10 = ConcertContentLoc.GetTextInfo(ConcertContentLoc.text);
        int lc10 = ti10.lineCount;
        ConcertContainerLoc.preferredHeight = lineHeight * lc10;
        ConcertContentLoc.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc10);

        // The status post is the last block sized, using the same line-count rule as the others.
        StatusTitle.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_LINE5");
        StatusDate.text = "14.10.26.";
        StatusText.text = I2.Loc.ScriptLocalization.Get("LB_FACEBOOK_7");
        StatusText.ForceMeshUpdate();
        TMP_TextInfo ti11 = StatusText.GetTextInfo(StatusText.text);
        int lc11 = ti11.lineCount;
        StatusContainer.preferredHeight = lineHeight * lc11;
        StatusText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lc11);

    }

    public void ButtonClickedForAchievement(int num)
    {
        if (GameController.me.IsTouchAvailable)
        {
            // Passes the button's number and false to AchievementControl; nothing happens while
            // touch is unavailable.
            AchievementControl.me.AchievedOrNot(num, false);
        }
    }
}
