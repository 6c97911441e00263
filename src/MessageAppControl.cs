/*
 * Runs the in-game messaging app. It keeps every received and sent message in HistoryList and
 * shows it on two screens: a conversation list with one row per number, and a thread for a single
 * number. MessageReceive and MessageSend add to the history, re-sort it, and refresh whichever
 * screen is showing; otherwise they raise a notification and add to TimeLineControl's list. Rows
 * are prefabs filled through SendMessage, so the method names MessageInfo and MessageDetail must
 * match the row scripts. Each animated transition is wrapped in GameController's UpTouchStack and
 * DownTouchStack, and ListToDetailIE waits for detailListUpDone before sliding.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class MessageAppControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so if several instances exist, the last one to wake is the one that row
	/// scripts and other controllers reach.
	/// </summary>
	public static MessageAppControl me;
	public CanvasGroup AppCV;
	public CanvasGroup DetailCV;

    /// <summary>
    /// Which of the two screens is showing. MessageReceive uses it to choose between refreshing the
    /// list, refreshing the thread, or notifying.
    /// </summary>
    public enum LiveScreen { MessageList, MessageDetail };
    [HideInInspector]
    public LiveScreen liveScreen;

    /// <summary>
    /// Held between ToDetailFromNoti and its coroutine, because starting a coroutine by name passes
    /// no arguments here.
    /// </summary>
    private string nameForNotiBooting;
    private string numberForNotiBooting;

    #region ListUp
    /// <summary>
    /// List rows by position. ListUp refills them in place and destroys any surplus.
    /// </summary>
    private List<GameObject> madeList;
    /// <summary>
    /// Every message in either direction, re-sorted by MessageHistory's own ordering after each
    /// add.
    /// </summary>
    public List<MessageHistory> HistoryList;
    public GameObject ListPrefab;
    public Transform ParentOfList;
    #endregion

    #region DetailListUp
    public GameObject DetailPrefab;
    public ScrollRect SR;
    /// <summary>
    /// Number whose thread was last filled. MessageReceive compares against it to decide whether an
    /// incoming message belongs to the open thread.
    /// </summary>
    public string DetailNumber;
    /// <summary>
    /// Number that ShowTyping marked as typing; empty until then.
    /// </summary>
    private string typerNum = string.Empty;
    public Transform ParentOfDetailList;
    /// <summary>
    /// Thread rows by position. Surplus rows are deactivated rather than destroyed, and reactivated
    /// on a later fill.
    /// </summary>
    private List<GameObject> madeDetailList;
    /// <summary>
    /// Cleared at the start of DetailListUp and set by the row flagged ThisIsTheLastOne once it is
    /// filled. ListToDetailIE waits on it.
    /// </summary>
    public bool detailListUpDone;
    #endregion

    #region Typing
    public CanvasGroup TypingCG;
    public TextMeshProUGUI TypingText;
    private bool isTyping;
    #endregion

    #region SFX
    /// <summary>
    /// Plays the arrival sound in PlaySFX using its own assigned clip.
    /// </summary>
    public AudioSource source;
    #endregion

    void Awake()
    {
        me = this;

        HistoryList = new List<MessageHistory>();
    }

    void Start()
    {
        // Starts shrunk to 0.7. AppStart scales up to 1 and AppStop back to 0.7.
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        madeList = new List<GameObject>();
        madeDetailList = new List<GameObject>();
    }

    public void MessageAppStart()
    {
        // Coroutines here and below are started by string name, so renaming a coroutine method
        // stops it from starting without a compile error.
        StartCoroutine("AppStart");
        // Opening the app clears pending message notifications and reports a count of zero to
        // MainAppsControl, with the same second argument that MessageReceive uses.
        TimeLineControl.me.MList.Clear();
        MainAppsControl.me.AddNewMessage(0, 2);
    }

    IEnumerator AppStart()
    {
        // The touch stack raised here is lowered only after the 0.3 s animations finish, so taps
        // are held off for the whole opening.
        GameController.me.UpTouchStack();

        yield return new WaitForSeconds(0.1f);
        AppCV.interactable = true;
        AppCV.blocksRaycasts = true;
        ListUp();
        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
        // iTween calls AppGroupAlpha by name on each update. It fades from the current alpha, so
        // reopening mid-fade does not jump.
        iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.liveScreen = GameController.LiveScreen.MESSAGE;
        UnderBarControl.me.ShowBar();
        GameController.me.DownTouchStack();
    }

    public void MessageAppStop()
    {
        StartCoroutine("AppStop");
    }

    IEnumerator AppStop()
    {
        GameController.me.UpTouchStack();
        // Returns to the list first, so the app reopens on the list screen.
        DetailToList();
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
        UnderBarControl.me.HideBar();
        KeyPadControl.me.HidePad();
        yield return new WaitForSeconds(0.3f);
        AppCV.interactable = false;
        AppCV.blocksRaycasts = false;
        GameController.me.DownTouchStack();
    }

    public void DetailToList()
    {
        StartCoroutine("DetailToListIE");
    }

    IEnumerator DetailToListIE()
    {
        GameController.me.UpTouchStack();
        ListUp();
        // The list and thread sit side by side. x 0 shows the list, and ListToDetailIE moves to
        // -151 to show the thread.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ValueTo(gameObject, iTween.Hash("from", DetailCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "DetailGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        liveScreen = LiveScreen.MessageList;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void ListToDetail()
    {
        StartCoroutine("ListToDetailIE");
    }

    IEnumerator ListToDetailIE()
    {
        GameController.me.UpTouchStack();

        // Waits frame by frame until a filled row sets detailListUpDone, so the slide reveals a
        // thread that is already filled.
        while (!detailListUpDone)
        {
            yield return null;
        }

        iTween.MoveTo(gameObject, iTween.Hash("x", -151f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ValueTo(gameObject, iTween.Hash("from", DetailCV.alpha, "to", 1f, "time", 0.2f, "onupdate", "DetailGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        liveScreen = LiveScreen.MessageDetail;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void ToDetailFromNoti(string mName, string mNumber)
    {
        nameForNotiBooting = mName;
        numberForNotiBooting = mNumber;
        StartCoroutine("ToDetailFromNotiIE");
    }

    IEnumerator ToDetailFromNotiIE()
    {
        // Waits for touch to be free, then holds it while filling the thread, so a notification
        // tap does not interrupt another transition.
        while (!GameController.me.IsTouchAvailable)
        {
            yield return null;
        }

        GameController.me.UpTouchStack();
        // Fills the thread before ListToDetail, so its wait on detailListUpDone reflects this
        // conversation.
        DetailListUp(numberForNotiBooting);
        me.ListToDetail();
        // With no contact name, the header shows the number. Names are shown upper-cased.
        if (nameForNotiBooting == string.Empty)
        {
            UnderBarControl.me.UpdateNameForMessage(numberForNotiBooting, 0);
        }
        else
        {
            UnderBarControl.me.UpdateNameForMessage(nameForNotiBooting.ToUpper(), 0);
        }
        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// Callback for iTween's onupdate, called by name with the tweened float.
    /// </summary>
    void AppGroupAlpha(float alpha)
    {
        AppCV.alpha = alpha;
    }

    void DetailGroupAlpha(float alpha)
    {
        DetailCV.alpha = alpha;
    }

    public void ListUp()
    {
        int i = 0;

        // GroupBy keeps the order in which each number first appears in HistoryList. First() then
        // takes that number's earliest entry in that order, so each row shows whichever message
        // the sort puts first.
        var uniqueElements = HistoryList.GroupBy(x => x.Number);

        foreach (var element in uniqueElements)
        {
            // Example: with five existing rows and three distinct numbers, rows 0 to 2 are
            // refilled and the loop below destroys rows 4 and then 3.
            if (madeList.Count > i)
            {
                madeList[i].SendMessage("MessageInfo", element.First());
            }
            else
            {
                var g = Instantiate(ListPrefab);
                madeList.Add(g);
                g.transform.SetParent(ParentOfList);
                g.transform.localScale = new Vector3(1f, 1f, 1f);
                g.SendMessage("MessageInfo", element.First());
            }
            i++;
        }

        if (madeList.Count > i)
        {
            // Walks backward so RemoveAt does not shift rows that have not been visited yet.
            for (int k = madeList.Count - 1; k > i - 1; k--)
            {
                Destroy(madeList[k]);
                madeList.RemoveAt(k);
            }
        }
    }

    /// <summary>
    /// Destroys all list rows. The next ListUp then builds them again from the prefab.
    /// </summary>
    public void ResetAllPrepabs()
    {
        for (int i = 0; i < madeList.Count; i++)
        {
            Destroy(madeList[i]);
        }
        madeList.Clear();
    }

    public void DetailListUp(string mNumber)
    {
        detailListUpDone = false;
        DetailNumber = mNumber;

        int i = 0;

        // Matches by substring, so any history entry whose number contains mNumber joins this
        // thread.
        List<MessageHistory> inHere = HistoryList.FindAll(x => x.Number.Contains(mNumber));

        // Reverses the sorted matches; rows are filled in this reversed order.
        inHere.Reverse();

        for (int k = 0; k < inHere.Count; k++)
        {
            // i and k advance together, so this test asks whether a row already exists at position
            // k.
            if (madeDetailList.Count > i)
            {
                madeDetailList[k].SetActive(true);
                if (k == 0)
                {
                    // A ten-day span is a marker, because MessageDetailButton shows a date header
                    // whenever TS.Days is not zero. The first row gets it, as does each row whose
                    // day of month differs from the previous row's.
                    madeDetailList[k].GetComponent<MessageDetailButton>().TS = new System.TimeSpan(10,0,0,0);
                }
                else if (inHere[k].MessageDate.Day != inHere[k-1].MessageDate.Day)
                {
                    madeDetailList[k].GetComponent<MessageDetailButton>().TS = new System.TimeSpan(10, 0, 0, 0);
                }
                else
                {
                    // Same day of month: TS is the real gap between the two messages. For example,
                    // 09:00 then 09:30 gives 30 minutes and Days 0, so no header.
                    madeDetailList[k].GetComponent<MessageDetailButton>().TS = inHere[k].MessageDate - inHere[k - 1].MessageDate;
                }
                if (k == inHere.Count - 1 )
                {
                    madeDetailList[k].GetComponent<MessageDetailButton>().ThisIsTheLastOne = true;
                }
                // SendMessage fills the row immediately, so TS and ThisIsTheLastOne must be set
                // before this call.
                madeDetailList[k].SendMessage("MessageDetail", inHere[k]);
            }
            else
            {
                // The new row is appended at index k, so madeDetailList[k] below refers to it.
                var g = Instantiate(DetailPrefab);
                madeDetailList.Add(g);
                g.transform.SetParent(ParentOfDetailList);
                g.transform.localScale = new Vector3(1f, 1f, 1f);
                if (k == 0)
                {
                    g.GetComponent<MessageDetailButton>().TS = new System.TimeSpan(10, 0, 0, 0);
                }
                else if (inHere[k].MessageDate.Day != inHere[k - 1].MessageDate.Day)
                {
                    madeDetailList[k].GetComponent<MessageDetailButton>().TS = new System.TimeSpan(10, 0, 0, 0);
                }
                else
                {
                    madeDetailList[k].GetComponent<MessageDetailButton>().TS = inHere[k].MessageDate - inHere[k - 1].MessageDate;
                }
                if (k == inHere.Count - 1)
                {
                    g.GetComponent<MessageDetailButton>().ThisIsTheLastOne = true;
                }
                g.SendMessage("MessageDetail", inHere[k]);
            }
            i++;
        }

        // Surplus rows are hidden, not removed, so madeDetailList can stay longer than the thread.
        if (madeDetailList.Count > i)
        {
            for (int k = madeDetailList.Count - 1; k > i - 1; k--)
            {
                madeDetailList[k].SetActive(false);
            }
        }

        // After filling, shows any pending reply choices for this number and updates the typing
        // indicator for it.
        KeyPadControl.me.ShowPendingChoose(mNumber);

        OnTyping();
    }

    public void ScrollDownToBottom()
    {
        // Forces layout first so the scroll content has its new height before snapping to the
        // bottom (normalized y 0).
        Canvas.ForceUpdateCanvases();
        SR.normalizedPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// intForEvent travels with the history entry. Detail rows later hand it to
    /// LongPressEventTrigger and AchievementControl.
    /// </summary>
    public void MessageReceive(string mName, string mNumber, string mContent, int intForEvent = 0)
    {
        // ReceivedSent 1 marks an incoming message; MessageSend uses 2.
        HistoryList.Add(new MessageHistory(mName, mNumber, ClockController.me.GetDateTime(), 1, mContent, intForEvent));
        HistoryList.Sort();

        // The sound plays only when the message lands on the open screen. Otherwise the message
        // becomes a notification, and MainAppsControl receives the new MList length as the count.
        if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE)
        {
            if (liveScreen == LiveScreen.MessageList)
            {
                ListUp();
                PlaySFX();
            }
            else if (DetailNumber == mNumber)
            {
                DetailListUp(mNumber);
                PlaySFX();
            }
            else
            {
                NotificationController.me.TextInput(mName, mNumber, mContent);
                TimeLineControl.me.MList.Add(new MessageNotiList(mName, mNumber, mContent));
                TimeLineControl.me.MList.Sort();
                MainAppsControl.me.AddNewMessage(TimeLineControl.me.MList.Count, 2);
            }

        }
        else
        {
            NotificationController.me.TextInput(mName, mNumber, mContent);
            TimeLineControl.me.MList.Add(new MessageNotiList(mName, mNumber, mContent));
            TimeLineControl.me.MList.Sort();
            MainAppsControl.me.AddNewMessage(TimeLineControl.me.MList.Count, 2);
        }
    }

    public void MessageSend(string mName, string mNumber, string mContent)
    {
        // Sending refreshes the thread for that number, whichever screen is showing.
        HistoryList.Add(new MessageHistory(mName, mNumber, ClockController.me.GetDateTime(), 2, mContent, 0));
        HistoryList.Sort();

        DetailListUp(mNumber);
    }
    #region Typing

    /// <summary>
    /// Only records who is typing. The indicator appears at the next OnTyping, which DetailListUp
    /// calls.
    /// </summary>
    public void ShowTyping(string mNum)
    {
        isTyping = true;
        typerNum = mNum;
    }

    public void OnTyping()
    {
        // Shown only while the open thread belongs to the typer. The font asset name is itself a
        // localized key.
        if (isTyping && DetailNumber == typerNum)
        {
            TypingText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT_PIXEL"));
            TypingText.text = ScriptLocalization.Get("LB_TYPING");
            TypingCG.alpha = 1f;
            TypingCG.interactable = true;
            TypingCG.blocksRaycasts = true;
        }
        else
        {
            TypingCG.alpha = 0f;
            TypingCG.interactable = false;
            TypingCG.blocksRaycasts = false;
        }
    }

    /// <summary>
    /// Hides the indicator and clears the flag, so later thread fills keep it hidden.
    /// </summary>
    public void OffTyping()
    {
        TypingCG.alpha = 0f;
        TypingCG.interactable = false;
        TypingCG.blocksRaycasts = false;
        isTyping = false;
    }

    #endregion

    void PlaySFX()
    {
        // Plays only when the SFX setting is 1, at half volume.
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.PlayOneShot(source.clip, 0.5f);
        }
    }
}
