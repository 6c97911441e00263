using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    #region PUBLIC_VARS
    /// <summary>
    /// The singleton is set in Awake, so other scripts may use it from their own Start. If more
    /// than one instance exists, the last one to wake wins.
    /// </summary>
    public static GameController me;

    public bool IsTouchAvailable;       // 현재 터치 가능 상태인지
    public int TouchStack;              // 터치 가능 상태인지 회수

    public bool IsOnThePhone;           // 폰으로 통화중인지 알 수 있는 변수
    public bool HeWillCallAgain;        // 다시 폰이 울릴지 알 수 있는 변수 

	//단순 사망 체크
	public int DeathNum;

    [HideInInspector]
    public LiveScreen liveScreen;       // 현재 어떤 스크린인지     
    #endregion

    #region METHODS

    void Awake()
    {
        me = this;      
    }

    // Use this for initialization
    void Start()
    {
        // Touch starts available, and Update keeps it that way while TouchStack is 0.
        liveScreen = LiveScreen.FIRST_SCREEN;

        // 처음 시작시엔 터치 가능 상태로!
        if (liveScreen == LiveScreen.FIRST_SCREEN)
        {
            IsTouchAvailable = true;
        }
    }

    void Update()
    {
        //테스트용
        if (GameModeControl.me.gameMode == GameModeControl.GameMode.OPERATION)
        {
            //버저데이 테스트용
            if (Input.GetKey(KeyCode.Q))
            {
                // Because GetKey repeats every held frame, these writes repeat too. They always
                // store the same values, so repeating them changes nothing.
                PlayerPrefs.SetInt("Fourth", 1);
                PlayerPrefs.SetInt("KillDickey", 1);
            }

            //전부 해금
            if (Input.GetKey(KeyCode.W))
            {
                PlayerPrefs.SetInt("Zero", 1);
                PlayerPrefs.SetInt("First", 1);
                PlayerPrefs.SetInt("Second", 1);
                PlayerPrefs.SetInt("Third", 1);
                PlayerPrefs.SetInt("Fourth", 1);
                PlayerPrefs.SetInt("Fifth", 1);
                PlayerPrefs.SetInt("Sixth", 1);
                PlayerPrefs.SetInt("Seventh", 1);
                PlayerPrefs.SetInt("Eighth", 1);
                PlayerPrefs.SetInt("Ninth", 1);
                PlayerPrefs.SetInt("Tenth", 1);
                PlayerPrefs.SetInt("KillDickey", 2);
                PlayerPrefs.SetInt("Bonus", 1);
                PlayerPrefs.SetInt("EmergencyBonus", 1);
                PlayerPrefs.SetInt("StanleyBonus", 1);
                PlayerPrefs.SetInt("PeepingTomBonus", 1);
                PlayerPrefs.SetInt("PaperBonus", 1);
                PlayerPrefs.SetInt("FastBonus", 1);
                PlayerPrefs.SetInt("GandiBonus", 1);
                PlayerPrefs.SetInt("DogBonus", 1);
                PlayerPrefs.SetInt("Break", 1);
            }

            //스크린샷 캡쳐
            if (Input.GetKeyUp(KeyCode.A))
            {
                // The name takes a random number from 0 to 999, so a later capture can overwrite
                // an earlier file with the same number.
                Application.CaptureScreenshot("Screenshot" + Random.Range(0, 1000) + ".png", 1);
            }

            //현재까지 모두 리셋
            if (Input.GetKey(KeyCode.D))
            {
                // GetKey fires every frame while the key is held, so prefs and achievements are
                // wiped again on each of those frames.
                ResetAllPrefabs();

                SteamScript.me.ResetAllAchivements();
            }

            #region 공포의 테이프 디버깅
            //공포의 테이프로 시간 이동
            if (Input.GetKey(KeyCode.T))
            {
                ClockController.me.SetDateTime(new System.DateTime(2014, 11, 4, 23, 59, 0));
            }

            //공포의 테이프로 시간 이동(23시59분)
            if (Input.GetKey(KeyCode.Y))
            {
                ClockController.me.SetDateTime(new System.DateTime(2014, 11, 5, 23, 59, 0));
            }
            #endregion

        }

        //재시작
        if (Input.GetKeyUp(KeyCode.R) && liveScreen != LiveScreen.PARTITION)
        {
            // Restart is ignored on the partition screen. FEST mode wipes every PlayerPrefs key
            // before reloading scene 0, while other modes keep saved progress.
            if (GameModeControl.me.gameMode != GameModeControl.GameMode.FEST)
            {
                SceneManager.LoadScene(0);
            }
            else
            {
                ResetAllPrefabs();
                SceneManager.LoadScene(0);
            }
        }

        //TouchStack이 0일 경우는 터지가 가능한 상태!
        if (TouchStack == 0)
        {
            IsTouchAvailable = true;
        }
        else
        { // 터치 가능 상태가 아님!
            IsTouchAvailable = false;
        }
    }

    //터치 스택 상승: 터지 불가능
    public void UpTouchStack()
    {
        // Each running transition adds one, so overlapping transitions stack. For example, two
        // coroutines in flight give 2, and touch stays blocked until both have finished.
        TouchStack++;
    }

    //터치 스택 하강: 터지 가능!
    public void DownTouchStack()
    {
        // There is no clamp here. A Down call without its matching Up drives the count below zero,
        // which also reads as "not available".
        TouchStack--;
    }

    //모든 PlayerPrefs 초기화
    public void ResetAllPrefabs()
    {
        // This deletes every PlayerPrefs key, not only the ones the debug keys set.
        PlayerPrefs.DeleteAll();
    }

    //언어 테스트
    public void TestLanguage(int num)
    {
        // Any value other than 1 selects Korean.
        if (num == 1)
        {
            LocalizationManager.CurrentLanguage = "English";
        }
        else
        {
            LocalizationManager.CurrentLanguage = "Korean";
        }
    }

    //게임속도 조절(속빨라)
    public void AdjustSpeed(float newSpeed)
    {
        // WaitForSeconds uses scaled time, so a speed of 0 freezes every screen transition with
        // its touch lock still held.
        Time.timeScale = newSpeed;
    }
    #endregion

    #region ENUMS
    //어떤 화면상에 떠있는지 알 수 있는 enum
    public enum LiveScreen { FIRST_SCREEN, PASSCODE, EMERGENCY_CALL, MAIN_1, MAIN_2, PHONE, MESSAGE, CONTACTS, TODO, FACEBOOK, STORE, PHONE_POPUP, PICTURE, GOOGLE, TIMELINE, SETTINGS, TWITTER, MUSIC, PARTITION, CALC}
    #endregion

}
