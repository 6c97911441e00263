/*
 * Drives a phone-style top bar: it shows the clock, the battery level with flash animations, a
 * danger countdown, unlocked decoration and bonus icons, a skip button, an ending-title typewriter
 * and an "on the phone" overlay. Progress flags are read from PlayerPrefs and
 * PlayerPrefsControl.me, and EventController_LB.me coroutines are started when X_CountFunc
 * conditions are met. The battery and danger animations wait until NotificationController.me has
 * no notification emerging, hiding or shown. Those coroutines are started and stopped by string
 * name, so a new battery change cancels the previous flash and any empty-battery blink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class TopBarControl : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts can reach this bar through TopBarControl.me from their own
    /// Start onward.
    /// </summary>
    public static TopBarControl me;

    public TextMeshProUGUI Clock;
    public TextMeshProUGUI EndingTitle;

    public Sprite BatEmpty;
    public Sprite Bat0;
    public Sprite Bat1;
    public Sprite Bat2;
    public Sprite Bat3;
    public Sprite Bat4;
    /// <summary>
    /// Filled in Start from Bat0 to Bat4, so the index equals BatteryStatus.
    /// </summary>
    private Sprite[] BatterySprites;
    public Image BatteryImage;
    public Image BatteryRed;
    public Image BatteryBlue;
    /// <summary>
    /// Battery level from 0 to 4, one step per 25 percent, so level 3 shows "75%".
    /// </summary>
    public int BatteryStatus = 4;
    public Image TopBarBack;
    public TextMeshProUGUI PercentText;

    /// <summary>
    /// Counts consecutive X_CountFunc calls with isRight false; a true call resets it.
    /// </summary>
    private int x_Count = 0;
    public TextMeshProUGUI CountDownClock;

    /// <summary>
    /// Channel values are written as 0–255 bytes divided by 255, because Color takes floats from 0
    /// to 1.
    /// </summary>
    private Color idleColor = new Color(42f / 255f, 42f / 255f, 42f / 255f, 1);
    private Color redColor = new Color(234f / 255f, 53f / 255f, 86f / 255f, 1);
    private Color blueColor = new Color(50f / 255f, 204f / 255f, 254f / 255f, 1);

    public Image ZeroImage;
    public Image FirstImage;
    public Image SecondImage;
    public Image ThirdImage;
    public Image FourthImage;
    public Image ThreeImage;
    public Image GeeImage;
    public Image SeventhImage;
    public Image EighthImage;
    public Image NinthImage;
    public Image TenthImage;

    public Image DecoImage;
    public Image EmergencyImage;
    public Image StanleyImage;
    public Image PeepingTomImage;
    public Image PaperImage;
    public Image FastImage;
    public Image GandiImage;
    public Image DogImage;
    public Image BreakImage;

    public Sprite DecoSprite;
    public Sprite EmergencySprite;
    public Sprite StanleySprite;
    public Animator PeepingTomAnimator;
    public Sprite PaperSprite;
    public Sprite FastSprite;
    public Sprite GandiSprite;
    public Sprite DogSprite;

    public GameObject SkipButton;
    public TextMeshProUGUI SKIPText;
    public bool SkipButtonChosen = false;

    public CanvasGroup OnThePhoneGroup;
    public TextMeshProUGUI OnThePhoneText;
    bool isOnThePhoneOn = false;

    private void Awake()
    {
        me = this;
    }

    void Start()
    {
        // English uses the font asset named by the TMP_FONT_PIXEL entry; every other language uses
        // the one named by TMP_FONT.
        if (LocalizationManager.CurrentLanguage == "English")
        {
            SKIPText.font = Resources.Load(ScriptLocalization.Get("TMP_FONT_PIXEL")) as TMP_FontAsset;
        }
        else
        {
            SKIPText.font = Resources.Load(ScriptLocalization.Get("TMP_FONT")) as TMP_FontAsset;
        }
        SKIPText.text = ScriptLocalization.Get("LB_SKIPTEXT");

        ChangeNumTexts();
        // The array must exist before any BatteryChangeIE run, since the animation indexes it by
        // BatteryStatus.
        BatterySprites = new Sprite[5] { Bat0, Bat1, Bat2, Bat3, Bat4 };
        BatteryImage.sprite = Bat4;
        BatteryStatus = 4;
        SetDecorations();
        // Keeps the skip button hidden until ShowArrows decides to show it.
        HideArrows();
    }

    public void ChangeNumTexts()
    {
        DateTime dateTime = ClockController.me.GetDateTime();
        // With KillDickey at 2 the time is wrapped in a TextMeshPro colour tag and shown in red,
        // for example "<#ff0000ff>14:05</color>".
        if (PlayerPrefs.GetInt("KillDickey", 0) == 2)
        {
            Clock.text = "<#ff0000ff>" + dateTime.ToString("HH:mm") + "</color>";
            return;
        }
        Clock.text = dateTime.ToString("HH:mm");
    }

    public void X_CountFunc(bool isRight)
    {
        if (isRight == false)
        {
            x_Count += 1;
        }
        else
        {
            x_Count = 0;
        }
        
        // The checks run in order, and each one that fires resets x_Count to 0, so later checks in
        // the same call see zero. This first one needs only one wrong call.
        if (x_Count >= 1 && PlayerPrefsControl.me.GetVars("ProfileOfDickie2") == 1 && PlayerPrefsControl.me.GetVars("MotherOneMessage") == 0)
        {
            x_Count = 0;
            StartCoroutine(EventController_LB.me.MessageFromMother());
        }
        if (x_Count >= 5 && PlayerPrefsControl.me.GetVars("ProfileOfDickie3") == 1 && PlayerPrefsControl.me.GetVars("TooManyXInWhoIsDickie") == 0)
        {
            x_Count = 0;
            StartCoroutine(EventController_LB.me.TooManyX());
        }
        if (x_Count >= 5 && PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1 && PlayerPrefsControl.me.GetVars("TooManyXInTerror") == 0)
        {
            x_Count = 0;
            StartCoroutine(EventController_LB.me.TooManyXInTerror());
        }
        // Needs the TooManyXInTerror event to have reached state 2 and no father SMS or call yet;
        // five more wrong calls then start the father's message.
        if (x_Count >= 5 && PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1 && PlayerPrefsControl.me.GetVars("TooManyXInTerror") == 2 &&
            PlayerPrefsControl.me.GetVars("FatherFirstSMS") == 0 && PlayerPrefsControl.me.GetVars("FatherCall") == 0)
        {
            x_Count = 0;
            // Setting FatherFirstSMS before starting the coroutine makes this condition false on
            // every later call, so the message is sent once.
            PlayerPrefsControl.me.SetVars("FatherFirstSMS", 1);
            StartCoroutine(EventController_LB.me.MessageFromFather());
        }
    }

    public void BatteryDown(int num)
    {
        // An empty battery ignores further drops; the level is otherwise reduced by num with no
        // lower clamp.
        if (BatteryStatus != 0)
        {
            BatteryStatus = BatteryStatus - num;
            // Stopping by name works because both coroutines are started by name. It cuts off any
            // running flash or empty blink, and re-enabling BatteryImage undoes a blink caught
            // mid-hide.
            StopCoroutine("BatteryChangeIE");
            StopCoroutine("Blink");
            BatteryRed.enabled = false;
            BatteryBlue.enabled = false;
            BatteryImage.enabled = true;
            StartCoroutine("BatteryChangeIE", false);
        }
        else
        {

        }
    }

    public void BatteryUp(int num)
    {
        // A full battery ignores charging; otherwise the level rises by num with no upper clamp.
        if (BatteryStatus != 4)
        {
            BatteryStatus = BatteryStatus + num;
            StopCoroutine("BatteryChangeIE");
            StopCoroutine("Blink");
            BatteryRed.enabled = false;
            BatteryBlue.enabled = false;
            BatteryImage.enabled = true;
            StartCoroutine("BatteryChangeIE", true);
        }
        else
        {

        }
    }

    /// <summary>
    /// Flashes the bar red when the level falls or blue when it rises. For about 2.4 seconds it
    /// swaps between the new level's sprite and the previous one three times. Going down from 4 to
    /// 3, it shows "75%" and alternates Bat3 and Bat4. The neighbouring index is BatteryStatus+1
    /// when falling and BatteryStatus-1 when rising.
    /// </summary>
    IEnumerator BatteryChangeIE(bool goingUp)
    {
        // Holds the whole animation while a notification is emerging, hiding or shown.
        while (NotificationController.me.emerging || NotificationController.me.hiding || NotificationController.me.Emerged)
        {
            yield return null;
        }
        if (goingUp == false)
        {
            BatteryRed.enabled = true;
        }
        else
        {
            BatteryBlue.enabled = true;
        }
        TopBarBack.color = goingUp == false ? redColor : blueColor;
        PercentText.text = (BatteryStatus * 25).ToString() + "%";
        PercentText.color = goingUp == false ? redColor : blueColor;
        BatteryImage.sprite = BatterySprites[BatteryStatus];
        yield return new WaitForSeconds(0.4f);
        TopBarBack.color = idleColor;
        PercentText.color = Color.white;
        BatteryImage.sprite = BatterySprites[BatteryStatus + (goingUp ? -1 : 1)];
        yield return new WaitForSeconds(0.4f);
        BatteryImage.sprite = BatterySprites[BatteryStatus];
        PercentText.color = goingUp == false ? redColor : blueColor;
        yield return new WaitForSeconds(0.4f);
        PercentText.color = Color.white;
        BatteryImage.sprite = BatterySprites[BatteryStatus + (goingUp ? -1 : 1)];
        yield return new WaitForSeconds(0.4f);
        BatteryImage.sprite = BatterySprites[BatteryStatus];
        PercentText.color = goingUp == false ? redColor : blueColor;
        yield return new WaitForSeconds(0.4f);
        PercentText.color = Color.white;
        BatteryImage.sprite = BatterySprites[BatteryStatus + (goingUp ? -1 : 1)];
        yield return new WaitForSeconds(0.4f);
        // At level 0 the empty sprite replaces Bat0 and the endless Blink loop starts; only a
        // later BatteryUp or BatteryDown stops it by name.
        if (BatteryStatus == 0)
        {
            BatteryImage.sprite = BatEmpty;
            StartCoroutine("Blink");
        }
        else
        {
            BatteryImage.sprite = BatterySprites[BatteryStatus];
        }
        BatteryRed.enabled = false;
        BatteryBlue.enabled = false;
    }

    /// <summary>
    /// Runs forever: the battery icon is shown for 2 seconds, then hidden for 0.5 seconds.
    /// </summary>
    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            BatteryImage.enabled = false;
            yield return new WaitForSeconds(0.5f);
            BatteryImage.enabled = true;
        }
    }

    public void InDanger()
    {
        // Started by name so that DangerOver can stop it by the same name.
        StartCoroutine("BlinkInDanger");
    }

    /// <summary>
    /// Puts back the idle background and the normal clock in place of the countdown.
    /// </summary>
    public void DangerOver()
    {
        StopCoroutine("BlinkInDanger");
        TopBarBack.color = idleColor;
        CountDownClock.enabled = false;
        Clock.enabled = true;
    }

    /// <summary>
    /// After waiting out any notification, it swaps the clock for the countdown. It flashes the
    /// background red twice at 0.4-second steps, then ticks the countdown once per second until
    /// stopped.
    /// </summary>
    IEnumerator BlinkInDanger()
    {
        while (NotificationController.me.emerging || NotificationController.me.hiding || NotificationController.me.Emerged)
        {
            yield return null;
        }
        CountDownClock.enabled = true;
        Clock.enabled = false;
        TopBarBack.color = redColor;
        yield return new WaitForSeconds(0.4f);
        TopBarBack.color = idleColor;
        yield return new WaitForSeconds(0.4f);
        TopBarBack.color = redColor;
        yield return new WaitForSeconds(0.4f);
        TopBarBack.color = idleColor;
        // Starting at 0 seconds, the first tick wraps round and shows 04:59, so the display runs
        // down from five minutes. It has no lower bound: after 00:00 it shows -1:59 and keeps
        // going.
        int seconds = 0;
        int minutes = 5;
        while (true)
        {
            yield return new WaitForSeconds(1);
            seconds--;
            if (seconds < 0)
            {
                seconds = 59;
                minutes--;
            }
            CountDownClock.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }
    /// <summary>
    /// With the default num of 0 it only refreshes icons from saved flags. A num from 1 to 8 also
    /// awards that bonus once, saving its flag, updating the cloud achievement and showing a trophy
    /// notification.
    /// </summary>
    public void SetDecorations(int num = 0)
    {
        // Images are only ever enabled here, never disabled, so a cleared key does not hide an
        // icon already shown.
        if (PlayerPrefs.GetInt("Zero") == 1)
        {
            ZeroImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("First") == 1)
        {
            FirstImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Second") == 1)
        {
            SecondImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Third") == 1)
        {
            ThirdImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Fourth") == 1)
        {
            FourthImage.enabled = true;
        }
        // The "Fifth" key drives ThreeImage and the "Sixth" key drives GeeImage.
        if (PlayerPrefs.GetInt("Fifth") == 1)
        {
            ThreeImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Sixth") == 1)
        {
            GeeImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Seventh") == 1)
        {
            SeventhImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Eighth") == 1)
        {
            EighthImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Ninth") == 1)
        {
            NinthImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Tenth") == 1)
        {
            TenthImage.enabled = true;
        }

        // Each bonus is guarded by its key still being 0. A repeated call with the same num skips
        // the award branch and still refreshes the icons.
        if (num == 1 && PlayerPrefs.GetInt("Bonus") == 0)
        {
            PlayerPrefs.SetInt("Bonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_MEDA"));
        }
        else if (num == 2 && PlayerPrefs.GetInt("EmergencyBonus") == 0)
        {
            PlayerPrefs.SetInt("EmergencyBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_EMER"));
        }
        else if (num == 3 && PlayerPrefs.GetInt("StanleyBonus") == 0)
        {
            PlayerPrefs.SetInt("StanleyBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_STAN"));
        }
        else if (num == 4 && PlayerPrefs.GetInt("PeepingTomBonus") == 0)
        {
            PlayerPrefs.SetInt("PeepingTomBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_PEEP"));
        }
        else if (num == 5 && PlayerPrefs.GetInt("PaperBonus") == 0)
        {
            PlayerPrefs.SetInt("PaperBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_DONT"));
        }
        else if (num == 6 && PlayerPrefs.GetInt("FastBonus") == 0)
        {
            PlayerPrefs.SetInt("FastBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_FAST"));
        }
        else if (num == 7 && PlayerPrefs.GetInt("GandiBonus") == 0)
        {
            PlayerPrefs.SetInt("GandiBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_GANDI"));
        }
        else if (num == 8 && PlayerPrefs.GetInt("DogBonus") == 0)
        {
            PlayerPrefs.SetInt("DogBonus", 1);
            CloudControl.me.CloudAchievementChange(num);
            NotificationController.me.TrophyInput(ScriptLocalization.Get("LB_NOTI_DOG"));
        }

        // These reads come after the award branch, so a bonus granted in this call shows its
        // sprite at once.
        if (PlayerPrefs.GetInt("Bonus") == 1)
        {
            DecoImage.sprite = DecoSprite;
        }
        if (PlayerPrefs.GetInt("EmergencyBonus") == 1)
        {
            EmergencyImage.sprite = EmergencySprite;
        }
        if (PlayerPrefs.GetInt("StanleyBonus") == 1)
        {
            StanleyImage.sprite = StanleySprite;
        }
        if (PlayerPrefs.GetInt("PeepingTomBonus") == 1)
        {
            // This bonus plays an animator trigger instead of swapping a sprite, so each call with
            // the flag set fires the trigger again.
            PeepingTomAnimator.SetTrigger("Start");
        }
        if (PlayerPrefs.GetInt("PaperBonus") == 1)
        {
            PaperImage.sprite = PaperSprite;
        }
        if (PlayerPrefs.GetInt("FastBonus") == 1)
        {
            FastImage.sprite = FastSprite;
        }
        if (PlayerPrefs.GetInt("GandiBonus") == 1)
        {
            GandiImage.sprite = GandiSprite;
        }
        if (PlayerPrefs.GetInt("DogBonus") == 1)
        {
            DogImage.sprite = DogSprite;
        }
        if (PlayerPrefs.GetInt("Break") == 1)
        {
            BreakImage.enabled = true;
        }
    }

    /// <summary>
    /// The first three branches only record progress flags and leave the skip button hidden. The
    /// first sets TutorialSeen to 1, which lets a later call with KillDickey at 1 reach the second
    /// branch. Any other call shows the skip button.
    /// </summary>
    public void ShowArrows()
    {
        if (PlayerPrefsControl.me.GetVars("SecondCallFromMan") == 2 && PlayerPrefs.GetInt("Fourth") == 1 && PlayerPrefs.GetInt("TutorialSeen", 0) == 0)
        {
            PlayerPrefs.SetInt("TutorialSeen", 1);
        }
        else if (PlayerPrefsControl.me.GetVars("SecondCallFromMan") == 2 && PlayerPrefs.GetInt("Fourth") == 1 && PlayerPrefs.GetInt("KillDickey", 0) == 1 && PlayerPrefs.GetInt("TutorialSeen", 0) == 1)
        {
            PlayerPrefs.SetInt("TutorialSeen", 2);
        }
        else if (PlayerPrefsControl.me.GetVars("GatheringCallFromMan") == 4 && PlayerPrefsControl.me.GetVars("EndingAllFromMan") == 2 && PlayerPrefs.GetInt("Fourth") == 1 && PlayerPrefs.GetInt("DifferentTomSeen", 0) == 0)
        {
            PlayerPrefs.SetInt("DifferentTomSeen", 1);
        }
        else
        {
            // The skip button sits at y -59 when BluetoothConnectCall is 1 and at y -68 otherwise.
            if (PlayerPrefsControl.me.GetVars("BluetoothConnectCall") == 1)
            {
                SkipButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -59f);
            }
            else
            {
                SkipButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -68f);
            }
            // Cleared when shown, so SkipButtonChosen reflects only a click made after this call.
            SkipButtonChosen = false;
            SkipButton.SetActive(true);
        }
    }

    public void HideArrows()
    {
        SkipButtonChosen = false;
        SkipButton.SetActive(false);
    }

    /// <summary>
    /// Hides the button and records the click in the public SkipButtonChosen flag for other code to
    /// read.
    /// </summary>
    public void SkipButtonClicked()
    {
        SkipButton.SetActive(false);
        SkipButtonChosen = true;
    }

    public void EndingTitleInput(string title)
    {
        StartCoroutine("WriteText", title);
    }

    /// <summary>
    /// Fades the clock out over 0.7 seconds, then reveals the title one character every 0.5
    /// seconds. For a three-character title, 0, 1, 2 and 3 characters are shown and the loop ends
    /// 1.5 seconds after the reveal starts. An empty title ends at once.
    /// </summary>
    public IEnumerator WriteText(string text)
    {
        Clock.CrossFadeAlpha(0f, 0.7f, false);
        yield return new WaitForSeconds(0.7f);
        Clock.enabled = false;
        EndingTitle.text = text;
        EndingTitle.maxVisibleCharacters = 0;
        // Forces a mesh update so that textInfo.characterCount matches the new text before it is
        // read.
        EndingTitle.ForceMeshUpdate();
        TMP_TextInfo textInfo = EndingTitle.textInfo;
        int totalVisibleCharacters = textInfo.characterCount;
        int counter = 0;
        int visibleCount = 0;
        while (true)
        {
            // counter never passes totalVisibleCharacters before the break, so the modulo never
            // wraps and visibleCount equals counter.
            visibleCount = counter % (totalVisibleCharacters + 1);
            EndingTitle.maxVisibleCharacters = visibleCount;
            if (visibleCount >= totalVisibleCharacters)
            {
                break;
            }
            counter += 1;
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void EndingToMain()
    {
        // Undoes WriteText: turns the clock back on, reverses its fade and clears the title.
        Clock.enabled = true;
        Clock.CrossFadeAlpha(1f, 0f, false);
        Clock.ForceMeshUpdate();
        // Refreshes the time, including the red form when KillDickey is 2, because the clock text
        // may be stale after being hidden.
        ChangeNumTexts();
        EndingTitle.text = string.Empty;
    }

    /// <summary>
    /// Toggles the overlay through alpha, raycast blocking and interactability instead of
    /// deactivating it. The localized text is set again each time it is shown.
    /// </summary>
    public void ShowHideOnThePhone()
    {
        if (isOnThePhoneOn == true)
        {
            isOnThePhoneOn = false;
            OnThePhoneGroup.alpha = 0;
            OnThePhoneGroup.blocksRaycasts = false;
            OnThePhoneGroup.interactable = false;
        }
        else
        {
            isOnThePhoneOn = true;
            OnThePhoneGroup.alpha = 1;
            OnThePhoneGroup.blocksRaycasts = true;
            OnThePhoneGroup.interactable = true;
            OnThePhoneText.text = ScriptLocalization.Get("LB_ONTHEPHONE");
        }
    }
}
