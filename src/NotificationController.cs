/*
 * Runs one slide-down notification bar that announces texts, calls, to-do changes, app notices,
 * trophies and two alert kinds, and turns taps on it into app navigation. Each public input method
 * starts a coroutine, when allowed. That coroutine waits until no slide is running, hides any bar
 * already shown, fills the name and body text, enables one icon and button pair, shakes the camera
 * and starts ShowBarNow. ShowBarNow and HideBarNow tween the bar's local y and CanvasGroup alpha
 * over 0.3 seconds. They set the emerging, hiding and Emerged flags that every other coroutine and
 * click handler waits on or checks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class NotificationController : MonoBehaviour {
    /// <summary>
    /// Set in Awake; other scripts reach the bar only through this static handle.
    /// </summary>
    public static NotificationController me;
    /// <summary>
    /// Read by NotiChanger.Refresh; nothing in this class changes them.
    /// </summary>
    public int MissedCallNum, MissedTextNum;
    /// <summary>
    /// Each icon below is switched together with its matching button, so only the pair for the
    /// current notification is visible and tappable.
    /// </summary>
    public Image PhoneIcon, MessageIcon, ToDoIcon, StoreIcon, TrophyIcon, TerrorIcon, DeathIcon; // 읽지 않음 모양으로 교체        
    public TextMeshProUGUI NameText, TextText;
    public GameObject PhoneButton, TextButton, ToDoButton, StoreButton, TrophyButton, TerrorButton, DeathButton;
    public CanvasGroup NotiBarCV;
    /// <summary>
    /// Emerged is true only while the bar rests fully shown. Emerging and hiding are true only
    /// during the 0.3 second slide in or out. All three are set solely by ShowBarNow and
    /// HideBarNow.
    /// </summary>
    public bool Emerged;
    public bool emerging, hiding;
    /// <summary>
    /// Records which kind of notification was last requested: 0 text, 1 to-do, 2 app, 3 trophy, 4
    /// terror, 5 death. PhoneInput leaves it unchanged.
    /// </summary>
    public int Text0ToDo1;
    /// <summary>
    /// Kept from the last TextInput so a tap on the bar can open that sender's message thread.
    /// </summary>
    private string nameForNotiBooting, numberForNotiBooting;
    /// <summary>
    /// Compared in TerrorInput so the same number does not raise the alert twice in a row; it
    /// starts at 0.
    /// </summary>
    private int lastTerrorNum; // 마지막으로 알려준 번호
    public AudioClip NotiSFX;
    public AudioSource source;
    void Awake() {
        me = this;
    }

    // Start is called before the first frame update
    void Start() {
        NameText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        TextText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
    }

    /// <summary>
    /// Sender details are stored immediately, before the coroutine waits, so TextButtonClicked uses
    /// the newest sender even while an older bar is still animating.
    /// </summary>
    public void TextInput(string mName, string mNumber, string mText) {
        nameForNotiBooting = mName;
        numberForNotiBooting = mNumber;
        Text0ToDo1 = 0;
        StartCoroutine(TextInputIE(mName, mNumber, mText));
    }
    /// <summary>
    /// Waits out any slide in progress, because starting a new show or hide mid-animation would
    /// fight the running tweens.
    /// </summary>
    IEnumerator TextInputIE(string mName, string mNumber, string mText) {
        while (emerging || hiding) {
            yield return null;
        }
        // If a bar is already shown, its ShowBarNow is stopped so its pending four-second
        // auto-hide cannot later dismiss the new bar. The old bar is then fully hidden before its
        // text is replaced. Stopping by name works because ShowBarNow is always started by name.
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        // A known contact name is shown at size 6. An empty name shows the raw number instead, in
        // the Pixel Millennium SDF font at the larger size 8.
        if (mName != string.Empty) {
            NameText.text = mName;
            NameText.fontSize = 6;
        }
        else {
            NameText.text = "<font=\"Pixel Millennium SDF\">" + mNumber;
            NameText.fontSize = 8;
        }
        TextText.text = mText;
        PhoneIcon.enabled = false;
        MessageIcon.enabled = true;
        ToDoIcon.enabled = false;
        PhoneButton.SetActive(false);
        TextButton.SetActive(true);
        ToDoButton.SetActive(false);
        StoreIcon.enabled = false;
        StoreButton.SetActive(false);
        TrophyIcon.enabled = false;
        TrophyButton.SetActive(false);
        TerrorIcon.enabled = false;
        TerrorButton.SetActive(false);
        DeathIcon.enabled = false;
        DeathButton.SetActive(false);
        // Shakes the camera through CameraController with a strength of 0.3, the same for every
        // notification kind.
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    public void PhoneInput(string mName, string mNumber) {
        StartCoroutine(PhoneInputIE(mName, mNumber));
    }

    /// <summary>
    /// Follows the same sequence as TextInputIE, but the body is the localized incoming-call label
    /// and only the phone icon and button are enabled.
    /// </summary>
    IEnumerator PhoneInputIE(string mName, string mNumber) {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        if (mName != string.Empty) {
            NameText.text = mName;
            NameText.fontSize = 6;
        }
        else {
            NameText.text = "<font=\"Pixel Millennium SDF\">" + mNumber;
            NameText.fontSize = 8;
        }
        TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_INCOMING");
        PhoneIcon.enabled = true;
        MessageIcon.enabled = false;
        ToDoIcon.enabled = false;
        PhoneButton.SetActive(true);
        TextButton.SetActive(false);
        ToDoButton.SetActive(false);
        StoreIcon.enabled = false;
        StoreButton.SetActive(false);
        TrophyIcon.enabled = false;
        TrophyButton.SetActive(false);
        TerrorIcon.enabled = false;
        TerrorButton.SetActive(false);
        DeathIcon.enabled = false;
        DeathButton.SetActive(false);
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    /// <summary>
    /// complished 0 announces a new to-do; any other value announces a completed one.
    /// </summary>
    public void ToDoInput(string mTitle, int complished = 0) {
        Text0ToDo1 = 1;
        StartCoroutine(ToDoInputIE(mTitle, complished));
    }

    IEnumerator ToDoInputIE(string mTitle, int complished = 0) {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        NameText.text = mTitle;
        NameText.fontSize = 6;
        if (complished == 0) {
            TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_NEW");
        }
        else {
            TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_SUCCESS");
        }
        PhoneIcon.enabled = false;
        MessageIcon.enabled = false;
        ToDoIcon.enabled = true;
        PhoneButton.SetActive(false);
        TextButton.SetActive(false);
        ToDoButton.SetActive(true);
        StoreIcon.enabled = false;
        StoreButton.SetActive(false);
        TrophyIcon.enabled = false;
        TrophyButton.SetActive(false);
        TerrorIcon.enabled = false;
        TerrorButton.SetActive(false);
        DeathIcon.enabled = false;
        DeathButton.SetActive(false);
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    public void AppInput(int num = 0) {
        Text0ToDo1 = 2;
        StartCoroutine(AppInputIE(num));
    }

    IEnumerator AppInputIE(int num) {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        // Only 0 and 1 are handled. Any other num leaves the previous bar's name and body text in
        // place while still showing the store icon.
        if (num == 0) { // 트위터
            NameText.text = I2.Loc.ScriptLocalization.Get("LB_TWITTER_NOTI1");
            TextText.text = I2.Loc.ScriptLocalization.Get("LB_TWITTER_NOTI2");
        } else if (num == 1) { // 법률지원 사이트
            NameText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_LAWAPP1");
            TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_LAWAPP2");
        }
        NameText.fontSize = 6;
        PhoneIcon.enabled = false;
        MessageIcon.enabled = false;
        ToDoIcon.enabled = false;
        PhoneButton.SetActive(false);
        TextButton.SetActive(false);
        ToDoButton.SetActive(false);
        StoreIcon.enabled = true;
        StoreButton.SetActive(true);
        TrophyIcon.enabled = false;
        TrophyButton.SetActive(false);
        TerrorIcon.enabled = false;
        TerrorButton.SetActive(false);
        DeathIcon.enabled = false;
        DeathButton.SetActive(false);
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    public void TrophyInput(string mTitle) {
        Text0ToDo1 = 3;
        StartCoroutine(TrophyInputIE(mTitle));
    }

    IEnumerator TrophyInputIE(string mTitle) {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        NameText.text = mTitle;
        NameText.fontSize = 6;
        TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_ACHIEVE");
        PhoneIcon.enabled = false;
        MessageIcon.enabled = false;
        ToDoIcon.enabled = false;
        PhoneButton.SetActive(false);
        TextButton.SetActive(false);
        ToDoButton.SetActive(false);
        StoreIcon.enabled = false;
        StoreButton.SetActive(false);
        TrophyIcon.enabled = true;
        TrophyButton.SetActive(true);
        TerrorIcon.enabled = false;
        TerrorButton.SetActive(false);
        DeathIcon.enabled = false;
        DeathButton.SetActive(false);
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    /// <summary>
    /// Raises the terror alert only when num differs from the last one seen and the to-do list
    /// holds an unachieved entry with that index. lastTerrorNum is updated before the search, so a
    /// repeat of the same num is ignored even when the first call found no match. For example,
    /// calls 4, 4, 7 can alert at most twice, and a first call with 0 is ignored. The break stops
    /// duplicate matching entries from starting more than one coroutine.
    /// </summary>
    public void TerrorInput(int num) {
        if (lastTerrorNum != num) {
            lastTerrorNum = num;
            foreach (ToDo todo in ToDoAppControl.me.TodoList) {
                if (todo.ToDoIndex == num && !todo.IsAchieved) {
                    Text0ToDo1 = 4;
                    StartCoroutine(TerrorInputIE());
                    break;
                }
            }
        }
    }

    IEnumerator TerrorInputIE() {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        NameText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_TERROR_1");
        NameText.fontSize = 6;
        TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_TERROR_2");
        PhoneIcon.enabled = false;
        MessageIcon.enabled = false;
        ToDoIcon.enabled = false;
        PhoneButton.SetActive(false);
        TextButton.SetActive(false);
        ToDoButton.SetActive(false);
        StoreIcon.enabled = false;
        StoreButton.SetActive(false);
        TrophyIcon.enabled = false;
        TrophyButton.SetActive(false);
        TerrorIcon.enabled = true;
        TerrorButton.SetActive(true);
        DeathIcon.enabled = false;
        DeathButton.SetActive(false);
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    /// <summary>
    /// Unlike TerrorInput, it has no filter and shows the bar every time it is called.
    /// </summary>
    public void DeathInput() {
        Text0ToDo1 = 5;
        StartCoroutine(DeathInputIE());
    }

    IEnumerator DeathInputIE() {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            yield return StartCoroutine("HideBarNow");
        }
        NameText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_DEATH_1");
        NameText.fontSize = 6;
        TextText.text = I2.Loc.ScriptLocalization.Get("LB_NOTI_DEATH_2");
        PhoneIcon.enabled = false;
        MessageIcon.enabled = false;
        ToDoIcon.enabled = false;
        PhoneButton.SetActive(false);
        TextButton.SetActive(false);
        ToDoButton.SetActive(false);
        StoreIcon.enabled = false;
        StoreButton.SetActive(false);
        TrophyIcon.enabled = false;
        TrophyButton.SetActive(false);
        TerrorIcon.enabled = false;
        TerrorButton.SetActive(false);
        DeathIcon.enabled = true;
        DeathButton.SetActive(true);
        CameraController.me.shake = 0.3f;
        StartCoroutine("ShowBarNow");
    }

    /// <summary>
    /// Waits while the bar is hiding or AlarmControl reports its alarm on, so the bar never appears
    /// over an active alarm. If the bar is already emerged when the wait ends, it does nothing.
    /// </summary>
    IEnumerator ShowBarNow() {
        while (hiding || AlarmControl.me.IsOn) {
            yield return null;
        }
        if (!Emerged) {
            emerging = true;
            // The CanvasGroup becomes tappable before the slide starts, so the buttons respond as
            // soon as the bar is visible.
            NotiBarCV.interactable = true;
            NotiBarCV.blocksRaycasts = true;
            PlayNotiSFX();
            // Both tweens run 0.3 seconds, matching the wait below, so the flags flip when the
            // slide ends. The alpha tween starts from the current alpha and calls
            // NotiBarGroupAlpha on this GameObject each step, so a half-faded bar does not jump.
            iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
            iTween.ValueTo(gameObject, iTween.Hash("from", NotiBarCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "NotiBarGroupAlpha"));
            yield return new WaitForSeconds(0.3f);
            emerging = false;
            Emerged = true;
            // The bar stays up four seconds, then hides itself unless this coroutine was stopped
            // first.
            yield return new WaitForSeconds(4);
            StartCoroutine("HideBarNow");
        }
    }

    /// <summary>
    /// Waits while the bar is still emerging or the alarm is on; if the bar is not emerged by then,
    /// nothing happens.
    /// </summary>
    IEnumerator HideBarNow() {
        while (emerging || AlarmControl.me.IsOn) {
            yield return null;
        }
        if (Emerged) {
            hiding = true;
            // Slides up to local y 22 while fading out; interaction is switched off only once the
            // slide has finished.
            iTween.MoveTo(gameObject, iTween.Hash("y", 22f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
            iTween.ValueTo(gameObject, iTween.Hash("from", NotiBarCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "NotiBarGroupAlpha"));
            yield return new WaitForSeconds(0.3f);
            NotiBarCV.interactable = false;
            NotiBarCV.blocksRaycasts = false;
            hiding = false;
            Emerged = false;
        }
    }

    /// <summary>
    /// Lets other apps dismiss the bar through the same wait-then-hide path the buttons use.
    /// </summary>
    public void HideBarFromOtherApp() {
        StartCoroutine("StopShowHideNow");
    }

    /// <summary>
    /// Update target for the alpha tweens; its name must match the onupdate strings in ShowBarNow
    /// and HideBarNow.
    /// </summary>
    void NotiBarGroupAlpha(float alpha) {
        NotiBarCV.alpha = alpha;
    }

    /// <summary>
    /// All click handlers ignore taps when touch is disabled, during a call, or while the bar is
    /// sliding. Here, on the first screen or the emergency call screen, a tap only goes on to the
    /// passcode step; elsewhere it does nothing.
    /// </summary>
    public void PhoneButtonClicked() {
        if (GameController.me.IsTouchAvailable && !GameController.me.IsOnThePhone && !emerging && !hiding) {
            switch (GameController.me.liveScreen) {
                case GameController.LiveScreen.FIRST_SCREEN:
                    GraphicController.me.FirstToPassClicked();
                    break;
                case GameController.LiveScreen.EMERGENCY_CALL:
                    GraphicController.me.CallToPassClicked();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// On the message detail screen, the bar is dismissed, the app returns to the list and reopens
    /// the thread of the last texted sender. The passcode screen and the message list ignore the
    /// tap. From any other screen, the current app is closed and the message app starts directly in
    /// that thread.
    /// </summary>
    public void TextButtonClicked() {
        if (GameController.me.IsTouchAvailable && !GameController.me.IsOnThePhone && !emerging && !hiding) {
            if (GameController.me.liveScreen == GameController.LiveScreen.FIRST_SCREEN) {
                GraphicController.me.FirstToPassClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL) {
                GraphicController.me.CallToPassClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.PASSCODE) {
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE) {
                if (MessageAppControl.me.liveScreen == MessageAppControl.LiveScreen.MessageDetail) {
                    StartCoroutine("StopShowHideNow");
                    MessageAppControl.me.DetailToList();
                    MessageAppControl.me.ToDetailFromNoti(nameForNotiBooting, numberForNotiBooting);
                    MainAppsControl.me.AddNewMessage(0, 2);
                }
            }
            else {
                StartCoroutine("StopShowHideNow");
                GraphicController.me.StopCurrentApp();
                GraphicController.me.StartApps(CURRENT_MENU_SELECTION.MESSAGE);
                MessageAppControl.me.ToDetailFromNoti(nameForNotiBooting, numberForNotiBooting);
            }
        }
    }

    /// <summary>
    /// Inside the to-do app, a tap in the detail view returns to the list, and a tap in the list
    /// view does nothing. From other apps, it switches to the to-do app.
    /// </summary>
    public void ToDoButtonClicked() {
        if (GameController.me.IsTouchAvailable && !GameController.me.IsOnThePhone && !emerging && !hiding) {
            if (GameController.me.liveScreen == GameController.LiveScreen.FIRST_SCREEN) {
                GraphicController.me.FirstToPassClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL) {
                GraphicController.me.CallToPassClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.TODO) {
                if (ToDoAppControl.me.liveScreen == ToDoAppControl.LiveScreen.ToDoDetail) {
                    ToDoAppControl.me.DetailToList();
                    StartCoroutine("StopShowHideNow");
                }
            }
            else {
                StartCoroutine("StopShowHideNow");
                GraphicController.me.StopCurrentApp();
                GraphicController.me.StartApps(CURRENT_MENU_SELECTION.TODO);
            }
        }
    }

    /// <summary>
    /// Inside the store app, the tap only dismisses the bar; from other apps, it also switches to
    /// the store app.
    /// </summary>
    public void StoreButtonClicked() {
        if (GameController.me.IsTouchAvailable && !GameController.me.IsOnThePhone && !emerging && !hiding) {
            if (GameController.me.liveScreen == GameController.LiveScreen.FIRST_SCREEN) {
                GraphicController.me.FirstToPassClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL) {
                GraphicController.me.CallToPassClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.STORE) {
                StartCoroutine("StopShowHideNow");
            }
            else {
                StartCoroutine("StopShowHideNow");
                GraphicController.me.StopCurrentApp();
                GraphicController.me.StartApps(CURRENT_MENU_SELECTION.STORE);
            }
        }
    }

    /// <summary>
    /// Unlike the input coroutines, this does not wait for the hide to finish. It stops ShowBarNow
    /// so its pending auto-hide cannot later dismiss a bar shown afterwards.
    /// </summary>
    IEnumerator StopShowHideNow() {
        while (emerging || hiding) {
            yield return null;
        }
        if (Emerged) {
            StopCoroutine("ShowBarNow");
            StartCoroutine("HideBarNow");
        }
    }

    /// <summary>
    /// Stops the shared source and restores looping at full volume.
    /// </summary>
    private void ResetSFX() {
        if (source.isPlaying) { source.Stop(); }
        source.loop = true;
        source.volume = 1;
    }

    /// <summary>
    /// Plays only when the SFX setting equals 1. PlayOneShot plays at half volume without replacing
    /// any clip the source is already playing.
    /// </summary>
    private void PlayNotiSFX() {
        if ((PlayerPrefsControl.me.GetVars("SFX")) == 1) {
            source.PlayOneShot(NotiSFX, 0.5f);
        }
    }
}
