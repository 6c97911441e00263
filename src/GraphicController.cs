/*
 * Drives the phone UI's screen changes: each public entry starts a coroutine that raises
 * GameController's touch stack, animates one screen out and another in with iTween moves, scales
 * and alpha tweens, and hands input over by toggling CanvasGroup interactable and blocksRaycasts.
 * Each one then records the new screen in GameController.liveScreen and lowers the stack. Because
 * GameController.Update sets IsTouchAvailable only while the stack is zero, the Clicked wrappers
 * ignore taps during any transition. StartApps sends a chosen icon to the matching app controller
 * and fires story events keyed on PlayerPrefsControl flags, while StopCurrentApp and HomeButton
 * return the active app to the home page. MainToEnding and EndingToMain switch to and from the
 * ending canvas behind a black cover.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class GraphicController : MonoBehaviour {

    #region VARS
    /// <summary>
    /// Singleton reference assigned in Awake; other scripts reach these transitions through
    /// GraphicController.me, and a second instance's Awake would overwrite it.
    /// </summary>
    public static GraphicController me;
    /// <summary>
    /// The screen GameObjects are what iTween moves and scales; the matching CanvasGroup fields
    /// below carry their alpha and whether they take input.
    /// </summary>
    public GameObject FirstScreen;
    public GameObject PassCodeScreen;
    public GameObject EmergencyScreen;
    public GameObject Main1Screen;
    public GameObject Main2Screen;
    /// <summary>
    /// Full-screen cover faded with CrossFadeAlpha, which changes its CanvasRenderer alpha rather
    /// than its color.
    /// </summary>
    public Image BlackCover;

    /// <summary>
    /// Each group's alpha is driven by one of the private callbacks at the end of the class, while
    /// interactable and blocksRaycasts are switched by hand so only the screen being shown receives
    /// taps.
    /// </summary>
    public CanvasGroup FirstScreenCV;
    public CanvasGroup PassCodeScreenCV;
    public CanvasGroup EmergencyScreenCV;
    public CanvasGroup Main1ScreenCV;
    public CanvasGroup Main2ScreenCV;
    public CanvasGroup MainCanvasCG;
    public CanvasGroup TimeLineNotiCV;
    public CanvasGroup EndingCanvasCG;

    //첫 전화가 올 때까지 누른 횟수
    private int clickedNumForFirstCall;
    //스탠리 앱을 누른 횟수
    private int clickedNumFor430;
    #endregion


    #region METHODS

    void Awake()
    {
        me = this;
    }

    // Use this for initialization
    void Start ()
    {
        // The home page starts enlarged to 1.3, so PassToMain's ScaleTo back to 1 plays as a zoom
        // in from that size.
        Main1Screen.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        // A zero-duration cross-fade makes the black cover transparent at once; MainToEnding fades
        // it back in later.
        BlackCover.CrossFadeAlpha(0f, 0f, false);
    }
    #endregion

    #region 엔딩에서 회귀하기 위한 코루틴
    /// <summary>
    /// Keeps touch locked for about five seconds. The cover fades to black over 1 s and the
    /// timeline notice fades out, music stops over 5 s, and the bar, chat popup and timeline
    /// controls are called. After 3 s the ending canvas is switched on under the still-black cover,
    /// the cover clears over 2 s, and touch returns 2 s later. Callers must run it through
    /// StartCoroutine.
    /// </summary>
    public IEnumerator MainToEnding()
    {
        GameController.me.UpTouchStack();
        BlackCover.CrossFadeAlpha(1f, 1f, false);
        iTween.ValueTo(gameObject, iTween.Hash("from", TimeLineNotiCV.alpha, "to", 0f, "time", 1f, "onupdate", "TimeLineCanvasAlpha"));
        StartCoroutine(MusicAppControl.me.StopBGM(5f));
        UnderBarControl.me.HideBar();
        ChattingControl.me.PopUpStop();
        TimeLineControl.me.UpButtonClicked(true);
        // The 3 s wait outlasts the 1 s fade, so the ending canvas appears only while the screen
        // is fully black.
        yield return new WaitForSeconds(3f);
        EndingCanvasCG.interactable = true;
        EndingCanvasCG.blocksRaycasts = true;
        EndingCanvasCG.alpha = 1f;
        BlackCover.CrossFadeAlpha(0f, 2f, false);
        // Touch comes back only after the 2 s fade-out has finished.
        yield return new WaitForSeconds(2f);
        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// Return from the ending: the ending canvas is hidden and loses input, DeathNum is counted,
    /// and the app, top bar, home apps and save list are reset before the home page is brought
    /// back.
    /// </summary>
    public IEnumerator EndingToMain()
    {
        GameController.me.UpTouchStack();
        // A tween with time 0 puts the timeline notice alpha back to 1 right away, undoing the
        // fade from MainToEnding.
        iTween.ValueTo(gameObject, iTween.Hash("from", TimeLineNotiCV.alpha, "to", 1f, "time", 0f, "onupdate", "TimeLineCanvasAlpha"));
        EndingCanvasCG.interactable = false;
        EndingCanvasCG.blocksRaycasts = false;
        EndingCanvasCG.alpha = 0f;
        GameController.me.DeathNum++;
        EventController_LB.me.HaveToWait = false;
        // A call in progress is hung up through the phone control while liveScreen still reads
        // PHONE; StopCurrentApp below then also runs PhoneAppStop for the same screen.
        if (GameController.me.liveScreen == GameController.LiveScreen.PHONE)
        {
            PhoneAppControl.me.HookOffButtonClicked(true);
        }
        TopBarControl.me.EndingToMain();
        MainAppsControl.me.ResetApps();
        // Same call shape as PassToMain, which passes 1 with the missed-call count and 2 with the
        // text count; here a count of 0 goes with 3.
        MainAppsControl.me.AddNewMessage(0 , 3);
        // Clearing SaveList drops every save point, including the one StartApps adds for the first
        // incoming call.
        SavePointControl.me.SaveList.Clear();
        yield return new WaitForSeconds(0.4f);
        StopCurrentApp();
        AppToMainChosen();
        // This 0.4 s matches AppToMain's own 0.1 s plus 0.3 s, so touch is released and music
        // restarts just as the home page finishes fading in. AppToMain raises and lowers the stack
        // itself, so the stack briefly stands at two.
        yield return new WaitForSeconds(0.4f);
        GameController.me.DownTouchStack();
        MusicAppControl.me.StartBGM();
    }
    #endregion

    #region Screen Changing STUFF

    // 첫화면에서 패스코드로
    public void FirstToPassClicked()
    {
        // IsTouchAvailable is refreshed from TouchStack once per frame in GameController.Update,
        // so a tap during any running transition is dropped.
        if (GameController.me.IsTouchAvailable)
        {
            StartCoroutine("FirstToPass");
            // MainLock is set to 1 as soon as the tap is accepted; the passcode choices later set
            // it to 2.
            PlayerPrefsControl.me.SetVars("MainLock", 1);
			StartCoroutine(EventController_LB.me.LockButtonEventIE());
            MusicAppControl.me.StartBGM();
        }
        
    }
    /// <summary>
    /// Slides the first screen down to local y -5 while fading it over 0.3 s, then raises the
    /// passcode screen to y 0 and fades it in over another 0.3 s. liveScreen changes only at the
    /// end, so for those 0.6 s it still reads FIRST_SCREEN.
    /// </summary>
    IEnumerator FirstToPass()
    {
        GameController.me.UpTouchStack();
        iTween.MoveTo(FirstScreen, iTween.Hash("y", -5f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", FirstScreenCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "FirstGroupAlpha"));

        yield return new WaitForSeconds(0.3f);
        // Input moves only after the outgoing fade ends, so neither screen takes taps halfway
        // through the animation.
        FirstScreenCV.interactable = false;
        FirstScreenCV.blocksRaycasts = false;

        PassCodeScreenCV.interactable = true;
        PassCodeScreenCV.blocksRaycasts = true;
        iTween.MoveTo(PassCodeScreen, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "CodeGroupAlpha"));
        UnderBarControl.me.ShowBar();
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.PASSCODE;
        // UpdateBarState runs after liveScreen is set, so the bar sees the new screen.
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 패스코드에서 메인으로
    public void PassToMainChosen()
    {
        // Unlike the Clicked wrappers, this does not check IsTouchAvailable; the caller decides
        // when a passcode choice is accepted.
        StartCoroutine("PassToMain");
        PlayerPrefsControl.me.SetVars("MainLock", 2);
        EventController_LB.me.LockButtonEventFast();
    }

    // 패스코드에서 파티션 맵으로
    public void PassToPartitionChosen()
    {
        StartCoroutine("PassToPartition");
        PlayerPrefsControl.me.SetVars("MainLock", 2);
        EventController_LB.me.LockButtonEventFast();
    }

    /// <summary>
    /// Zooms the passcode screen to 1.3 while its alpha drops over 0.2 s, then zooms the home page
    /// from 1.3 down to 1 and fades it in, for 0.6 s in total.
    /// </summary>
    IEnumerator PassToMain()
    {
        GameController.me.UpTouchStack();
        iTween.ScaleTo(PassCodeScreen, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeScreenCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "CodeGroupAlpha"));
        UnderBarControl.me.HideBar();
        yield return new WaitForSeconds(0.3f);
        // The passcode screen is put back at y -5 and scale 1, the state that FirstToPass and
        // CallToPass start their upward slide from.
        PassCodeScreen.transform.localPosition = new Vector3(0f, -5f, 0f);
        PassCodeScreen.transform.localScale = new Vector3(1f, 1f, 1f);
        PassCodeScreenCV.interactable = false;
        PassCodeScreenCV.blocksRaycasts = false;

        Main1ScreenCV.interactable = true;
        Main1ScreenCV.blocksRaycasts = true;

        // 콜 메시지 개수 메인 Not에 반영
        MainAppsControl.me.AddNewMessage(NotificationController.me.MissedCallNum, 1);

        // 문자 메시지 개수 메인 Not에 반영
        MainAppsControl.me.AddNewMessage(NotificationController.me.MissedTextNum, 2);

        // No easetype is given, so this ScaleTo uses iTween's default easing, unlike the linear
        // moves elsewhere in the class.
        iTween.ScaleTo(Main1Screen, new Vector3(1f, 1f, 1f), 0.3f);
        iTween.ValueTo(gameObject, iTween.Hash("from", Main1ScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "Main1GroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.MAIN_1;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// Same exit as PassToMain, but it opens the partition page (Main2) instead and also fades the
    /// timeline notice to 0 over 1 s.
    /// </summary>
    IEnumerator PassToPartition()
    {
        GameController.me.UpTouchStack();
        iTween.ScaleTo(PassCodeScreen, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeScreenCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "CodeGroupAlpha"));
        iTween.ValueTo(gameObject, iTween.Hash("from", TimeLineNotiCV.alpha, "to", 0f, "time", 1f, "onupdate", "TimeLineCanvasAlpha"));
        UnderBarControl.me.HideBar();
        yield return new WaitForSeconds(0.3f);
        PassCodeScreen.transform.localPosition = new Vector3(0f, -5f, 0f);
        PassCodeScreen.transform.localScale = new Vector3(1f, 1f, 1f);
        PassCodeScreenCV.interactable = false;
        PassCodeScreenCV.blocksRaycasts = false;

        Main2ScreenCV.interactable = true;
        Main2ScreenCV.blocksRaycasts = true;

        iTween.ScaleTo(Main2Screen, new Vector3(1f, 1f, 1f), 0.3f);
        iTween.ValueTo(gameObject, iTween.Hash("from", Main2ScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "Main2GroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.PARTITION;
        UnderBarControl.me.UpdateBarState();
        // PartitionInit starts after liveScreen already reads PARTITION.
        StartCoroutine(EventController_LB.me.PartitionInit());
        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// Jumps to the partition page in festival mode: it closes the current app and starts
    /// AppToMain, waits 0.3 s, then zooms the home page out and the partition page in. AppToMain
    /// sets liveScreen to MAIN_1 at about 0.4 s, and this coroutine overwrites it with PARTITION at
    /// 0.9 s, so PARTITION is the value that stays.
    /// </summary>
    public IEnumerator GameToPartitionForFest()
    {
        GameController.me.UpTouchStack();
        StopCurrentApp();
        AppToMainChosen();
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(Main1Screen, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", Main1ScreenCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "Main1GroupAlpha"));
        UnderBarControl.me.HideBar();

        yield return new WaitForSeconds(0.3f);

        Main2ScreenCV.interactable = true;
        Main2ScreenCV.blocksRaycasts = true;
        iTween.ScaleTo(Main2Screen, new Vector3(1f, 1f, 1f), 0.3f);
        iTween.ValueTo(gameObject, iTween.Hash("from", Main2ScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "Main2GroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.PARTITION;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 패스코드에서 첫화면으로
    public void PassToFirstClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            StartCoroutine("PassToFirst");
        }
    }
    /// <summary>
    /// Reverse of FirstToPass: the passcode slides down to -5 and fades while the bar hides, then
    /// the first screen slides back to y 0 and fades in.
    /// </summary>
    IEnumerator PassToFirst()
    {
        GameController.me.UpTouchStack();
        iTween.MoveTo(PassCodeScreen, iTween.Hash("y", -5f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeScreenCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "CodeGroupAlpha"));
        UnderBarControl.me.HideBar();
        yield return new WaitForSeconds(0.3f);
        PassCodeScreenCV.interactable = false;
        PassCodeScreenCV.blocksRaycasts = false;

        FirstScreenCV.interactable = true;
        FirstScreenCV.blocksRaycasts = true;
        iTween.MoveTo(FirstScreen, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", FirstScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "FirstGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.FIRST_SCREEN;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 패스코드에서 비상사태 통신으로
    public void PassToCallClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            StartCoroutine("PassToCall");
        }
    }
    /// <summary>
    /// The passcode slides out and the emergency screen slides up. The under bar is left shown
    /// here, while PassToFirst and CallToFirst hide it.
    /// </summary>
    IEnumerator PassToCall()
    {
        GameController.me.UpTouchStack();
        iTween.MoveTo(PassCodeScreen, iTween.Hash("y", -5f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeScreenCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "CodeGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        PassCodeScreenCV.interactable = false;
        PassCodeScreenCV.blocksRaycasts = false;

        EmergencyScreenCV.interactable = true;
        EmergencyScreenCV.blocksRaycasts = true;
        iTween.MoveTo(EmergencyScreen, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", EmergencyScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "EmergencyGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.EMERGENCY_CALL;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 비상사태 통신에서 패스코드로
    public void CallToPassClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            StartCoroutine("CallToPass");
        }
    }
    /// <summary>
    /// Returns from the emergency screen to the passcode with the same 0.3 s slide-and-fade in each
    /// direction; the bar is not touched.
    /// </summary>
    IEnumerator CallToPass()
    {
        GameController.me.UpTouchStack();
        iTween.MoveTo(EmergencyScreen, iTween.Hash("y", -5f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", EmergencyScreenCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "EmergencyGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        EmergencyScreenCV.interactable = false;
        EmergencyScreenCV.blocksRaycasts = false;

        PassCodeScreenCV.interactable = true;
        PassCodeScreenCV.blocksRaycasts = true;
        iTween.MoveTo(PassCodeScreen, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", PassCodeScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "CodeGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.PASSCODE;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 비상사태 통신에서 첫화면으로
    public void CallToFirstClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            StartCoroutine("CallToFirst");
        }
    }
    /// <summary>
    /// Same steps as PassToFirst, but leaving from the emergency screen.
    /// </summary>
    IEnumerator CallToFirst()
    {
        GameController.me.UpTouchStack();
        iTween.MoveTo(EmergencyScreen, iTween.Hash("y", -5f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", EmergencyScreenCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "EmergencyGroupAlpha"));
        UnderBarControl.me.HideBar();
        yield return new WaitForSeconds(0.3f);
        EmergencyScreenCV.interactable = false;
        EmergencyScreenCV.blocksRaycasts = false;

        FirstScreenCV.interactable = true;
        FirstScreenCV.blocksRaycasts = true;
        iTween.MoveTo(FirstScreen, iTween.Hash("y", 0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", FirstScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "FirstGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.FIRST_SCREEN;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 메인 앱들에서 각 앱들로
    public void MainToAppChosen()
    {        
        // Handles only the home page's exit; StartApps starts the app itself through its
        // controller. There is no touch check here.
        StartCoroutine("MainToApp");
    }
    IEnumerator MainToApp()
    {
        GameController.me.UpTouchStack();
        iTween.ScaleTo(Main1Screen, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", Main1ScreenCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "Main1GroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        // The home page is left at scale 1.3 and alpha 0, and takes no taps. AppToMain reverses
        // exactly this, and liveScreen is not changed here.
        Main1ScreenCV.interactable = false;
        Main1ScreenCV.blocksRaycasts = false;
        GameController.me.DownTouchStack();
    }

    // 각 앱들에서 메인 앱들로
    public void AppToMainChosen()
    {
        StartCoroutine("AppToMain");
    }
    /// <summary>
    /// Waits 0.1 s before giving the home page input back, then zooms it from 1.3 to 1 and fades it
    /// in over 0.3 s. It sets liveScreen to MAIN_1 whatever the previous screen was, so
    /// StopCurrentApp has to run first, while liveScreen still names the app.
    /// </summary>
    IEnumerator AppToMain()
    {
        GameController.me.UpTouchStack();
        yield return new WaitForSeconds(0.1f);
        Main1ScreenCV.interactable = true;
        Main1ScreenCV.blocksRaycasts = true;
        iTween.ScaleTo(Main1Screen, new Vector3(1f, 1f, 1f), 0.3f);
        iTween.ValueTo(gameObject, iTween.Hash("from", Main1ScreenCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "Main1GroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.MAIN_1;        
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    // 홈 버튼 누름 -> 현재 화면 보류
    public void HomeButton()
    {
        // The passcode and emergency screens go back to the first screen. Every other screen takes
        // the else branch, where StopCurrentApp does nothing for screens without a case, yet
        // AppToMain still runs and sets liveScreen to MAIN_1.
        if (GameController.me.IsTouchAvailable)
        {
            if (GameController.me.liveScreen == GameController.LiveScreen.PASSCODE)
            {
                PassToFirstClicked();
            }
            else if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL)
            {
                CallToFirstClicked();
            }
            else
            {
                StopCurrentApp();
                AppToMainChosen();
            }
        }
    }

    // 현재 화면 종료
    public void StopCurrentApp()
    {
        // Dispatches on the screen that GameController records. Only the listed app screens have a
        // stop call; others such as FIRST_SCREEN, PASSCODE, MAIN_1, MAIN_2, TIMELINE, PHONE_POPUP
        // and PARTITION pass through with no effect.
        switch (GameController.me.liveScreen)
        {
            case GameController.LiveScreen.PHONE:
                PhoneAppControl.me.PhoneAppStop();
                break;
            case GameController.LiveScreen.MESSAGE:
                MessageAppControl.me.MessageAppStop();
                break;
            case GameController.LiveScreen.CONTACTS:
                ContactsAppControl.me.ContactsAppStop();
                break;
            case GameController.LiveScreen.TODO:
                ToDoAppControl.me.ToDoAppStop();
                break;
            case GameController.LiveScreen.SETTINGS:
                SettingsControl.me.AppStop();
                break;
            case GameController.LiveScreen.FACEBOOK:
                FacebookAppControl.me.FaceAppStop();
                break;
            case GameController.LiveScreen.STORE:
                StoreAppControl.me.AppStop();
                break;
            case GameController.LiveScreen.PICTURE:
                PictureAppControl.me.AppStop();
                break;
            case GameController.LiveScreen.GOOGLE:
                GoogleAppControl.me.AppStop();
                break;
            case GameController.LiveScreen.TWITTER:
                TwitterAppControl.me.AppStop();
                break;
            case GameController.LiveScreen.MUSIC:
                MusicAppControl.me.AppStop();
                break;
            case GameController.LiveScreen.CALC:
                CalcAppControl.me.AppStop();
                break;
        }
    }

    // 앱 아이콘 중 하나를 선택했을 때 처리
    public void StartAppsClicked(CURRENT_MENU_SELECTION sel)
    {
        // StartApps itself has no touch check; this wrapper adds one for icon taps.
        if( GameController.me.IsTouchAvailable)
        {
            StartApps(sel);
        }       
    }

    public void StartApps(CURRENT_MENU_SELECTION sel)
    {
        // The counter lives only in this instance, so it starts again from 0 when the scene
        // reloads, and EndingToMain does not reset it.
        clickedNumForFirstCall++;

        //첫번째 엣지데이 처리
        //만단의 경우를 위해 최소 2번 이상 앱을 클릭했을 때에만 이벤트 실행
        if (PlayerPrefsControl.me.GetVars("FirstCallFromMan") == 0 && clickedNumForFirstCall > 1)
        {
            //임시 세이브 포인트 처리...
            SavePointControl.me.TempSaveStats();
            SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfMan, EventController_LB.me.numberOfMan, ScriptLocalization.Get("LB_SAVE_BINCOMING"), 1));
            // The entry is added after TempSaveStats and the list is sorted at once, so TimeLine
            // must be comparable; List.Sort throws InvalidOperationException otherwise.
            SavePointControl.me.SaveList.Sort();

            // The flag is written before the event starts, so this block runs once. The first app
            // opened makes the counter 1 and skips it, the second makes it 2 and fires it, and
            // later openings find the flag at 1.
            PlayerPrefsControl.me.SetVars("FirstCallFromMan", 1);
            StartCoroutine(EventController_LB.me.FirstCallFromManIE());
        }

		//탬퍼 앱일 경우에는 앱창이 안 열리는 이벤트가 있음...ㅋㅋ
		if (sel == CURRENT_MENU_SELECTION.GMAIL || sel == CURRENT_MENU_SELECTION.TELEGRAM || sel == CURRENT_MENU_SELECTION.STANLEY || sel == CURRENT_MENU_SELECTION.LAW) {
		}
		else {
			// The four selections in the condition above skip MainToApp, so the home page stays
			// visible and only their branch in the switch below runs.
			StartCoroutine("MainToApp");
		}

        switch (sel)
        {
            case CURRENT_MENU_SELECTION.PHONE:
                PhoneAppControl.me.PhoneAppStart();
                break;
            case CURRENT_MENU_SELECTION.MESSAGE:
                MessageAppControl.me.MessageAppStart();
                // The message branch hides the notification bar only when Emerged is true and
                // Text0ToDo1 is 0; the to-do branch below needs 1.
                if (NotificationController.me.Emerged == true && NotificationController.me.Text0ToDo1 == 0)
                {
                    NotificationController.me.HideBarFromOtherApp();
                }
                break;
            case CURRENT_MENU_SELECTION.CONTACTS:
                ContactsAppControl.me.ContactsAppStart();
                break;
            case CURRENT_MENU_SELECTION.TODO:
                ToDoAppControl.me.ToDoAppStart();
                if (NotificationController.me.Emerged == true && NotificationController.me.Text0ToDo1 == 1)
                {
                    NotificationController.me.HideBarFromOtherApp();
                }
                break;
            case CURRENT_MENU_SELECTION.SETTINGS:
                SettingsControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.FACEBOOK:
                FacebookAppControl.me.FaceAppStart();            
                break;
            case CURRENT_MENU_SELECTION.TWITTER:
                TwitterAppControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.STORE:
                StoreAppControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.PICTURES:
                PictureAppControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.MUSIC:
                MusicAppControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.CALC:
                CalcAppControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.GOOGLE:
                GoogleAppControl.me.AppStart();
                break;
            case CURRENT_MENU_SELECTION.GMAIL:
                //이스트러 에비던스가 0이면... 오픈이 시도되지 않음...
                if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
                    // Achievement 10 is tried only while TerrorEvidence is 1; the blocked popup
                    // shows either way.
                    AchievementControl.me.AchievedOrNot(10, false);
                }
                            
                AlarmControl.me.PopUp(ScriptLocalization.Get("LB_APPBLOCKED_1"));
                break;
            case CURRENT_MENU_SELECTION.TELEGRAM:
                if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1) {
                    // Same rule as the branch above, with achievement 11.
                    AchievementControl.me.AchievedOrNot(11, false);
                }
                
                AlarmControl.me.PopUp(ScriptLocalization.Get("LB_APPBLOCKED_1"));
                break;
            case CURRENT_MENU_SELECTION.LAW:
                //비공개 앱이 열림과 함께 메세지가 옵니다
                if (PlayerPrefsControl.me.GetVars("SMSAfterLawDown") == 0) {
                    // The flag is set before the coroutine starts, so the message event runs only
                    // on the first opening, while InstalledLaw below runs on every opening.
                    PlayerPrefsControl.me.SetVars("SMSAfterLawDown", 1);
                    StartCoroutine(EventController_LB.me.SMSAfterLawDown());
                }
                EventController_LB.me.InstalledLaw();
                break;
            case CURRENT_MENU_SELECTION.STANLEY:
                // Counting happens only while both the Stanley flag and the StanleyBonus key are
                // 0; StanleyBonus is read straight from PlayerPrefs rather than through
                // PlayerPrefsControl.
                if (PlayerPrefsControl.me.GetVars("Stanley") == 0 && PlayerPrefs.GetInt("StanleyBonus", 0) == 0) {
                    clickedNumFor430++;
                    // Each threshold is tested with >= on every click, so at click 20 both the 5
                    // and 20 checks run. Whether an event repeats depends on its SMSFromMan flag,
                    // which this method never writes.
                    if (clickedNumFor430 >= 5 && PlayerPrefsControl.me.GetVars("SMSFromManFor5Times") == 0) {
                        StartCoroutine(EventController_LB.me.SMSFor430());
                    }
                    if (clickedNumFor430 >= 20 && PlayerPrefsControl.me.GetVars("SMSFromManFor20Times") == 0) {
                        StartCoroutine(EventController_LB.me.SMSFor430_2());
                    }
                    if (clickedNumFor430 >= 50 && PlayerPrefsControl.me.GetVars("SMSFromManFor50Times") == 0) {
                        // Stanley is set to 2 before the last event starts, which makes the outer
                        // condition false and stops the counting after click 50.
                        PlayerPrefsControl.me.SetVars("Stanley", 2);
                        StartCoroutine(EventController_LB.me.SMSFor430_3());
                    }
                }
                break;
        }
    }
    #endregion

    #region CANVAS GROUP ALPHA

    /// <summary>
    /// iTween ValueTo calls these by the name given in onupdate and passes the tweened float each
    /// frame, so renaming one breaks its string reference with no compile error.
    /// </summary>
    private void FirstGroupAlpha(float alpha)
    {
        FirstScreenCV.alpha = alpha;
    }

    private void CodeGroupAlpha(float alpha)
    {
        PassCodeScreenCV.alpha = alpha;
    }

    private void EmergencyGroupAlpha(float alpha)
    {
        EmergencyScreenCV.alpha = alpha;
    }

    private void Main1GroupAlpha(float alpha)
    {
        Main1ScreenCV.alpha = alpha;
    }

    private void Main2GroupAlpha(float alpha)
    {
        Main2ScreenCV.alpha = alpha;
    }

    private void MainCanvasAlpha(float alpha)
    {
        MainCanvasCG.alpha = alpha;
    }
    private void TimeLineCanvasAlpha(float alpha)
    {
        TimeLineNotiCV.alpha = alpha;
    }
    #endregion

}
