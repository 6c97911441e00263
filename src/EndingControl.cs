/*
 * Runs the ending screen. It swaps the ending picture and reveals text either character by
 * character with a looping typing sound or one line per second with a kick sound. Afterwards it
 * shows a notice panel, enables the power button, or fades to black and loads a scene. EndingStart
 * fades the EndingCV group in through an iTween callback to AppGroupAlpha. EndingStop,
 * RestartTheGame and EndingStopForLoading raise GameController's touch stack and fade BlackForAll
 * before leaving. Of these, only EndingStopForLoading lowers the stack again here.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingControl : MonoBehaviour
{
    public static EndingControl me;

    public CanvasGroup EndingCV;
    public TMPro.TextMeshProUGUI LastText;
    public CanvasGroup EndingNotiCV;
    public Image EndingImage;
    public Image BlackForAll;

    public Sprite ZeroSprite;
    public Sprite FirstSprite;
    public Sprite SecondSprite;
    public Sprite ThirdSprite;
    public Sprite FourthSprite;
    public Sprite FifthSprite;
    public Sprite SixthSprite_1;
    public Sprite SixthSprite_2;
    public Sprite SixthSprite_3;
    public Sprite SeventhSprite;
    public Sprite EighthSprite;
    public Sprite NinthSprite;
    public Sprite TenthSprite;
    public Sprite TenthSprite_1;
    public Sprite EleventhSprite;
    public bool IsTyping;
    public Image PowerButton;

    public AudioClip Kick;
    public AudioClip Typing;
    public AudioSource source;

    private void Awake()
    {
        me = this;
    }

    //이미지 교체
    public void ChangeSprite(int num)
    {
        // Codes 0 to 5 and 7 to 11 map to one sprite each, 61 to 63 to the sixth variants and 101
        // to the tenth variant; any other value leaves the current sprite in place.
        if (num == 0)
        {
            EndingImage.sprite = ZeroSprite;
        }
        else if (num == 1)
        {
            EndingImage.sprite = FirstSprite;
        }
        else if (num == 2)
        {
            EndingImage.sprite = SecondSprite;
        }
        else if (num == 3)
        {
            EndingImage.sprite = ThirdSprite;
        }
        else if (num == 4)
        {
            EndingImage.sprite = FourthSprite;
        }
        else if (num == 5)
        {
            EndingImage.sprite = FifthSprite;
        }
        else if (num == 61)
        {
            EndingImage.sprite = SixthSprite_1;
        }
        else if (num == 62)
        {
            EndingImage.sprite = SixthSprite_2;
        }
        else if (num == 63)
        {
            EndingImage.sprite = SixthSprite_3;
        }
        else if (num == 7)
        {
            EndingImage.sprite = SeventhSprite;
        }
        else if (num == 8)
        {
            EndingImage.sprite = EighthSprite;
        }
        else if (num == 9)
        {
            EndingImage.sprite = NinthSprite;
        }
        else if (num == 10)
        {
            EndingImage.sprite = TenthSprite;
        }
        else if (num == 101)
        {
            EndingImage.sprite = TenthSprite_1;
        }
        else if (num == 11)
        {
            EndingImage.sprite = EleventhSprite;
        }
    }

    public void LastTextInput(string mText)
    {
        LastText.text = mText;
    }

    /// <summary>
    /// IsTyping stays true until every character is shown. ForceMeshUpdate makes
    /// textInfo.characterCount reflect the new text before counting. One character appears every
    /// 0.025 s, so 40 characters take about one second. With empty text the count is 0 and the loop
    /// ends on its first pass. The typing loop started by PlayTyping is stopped at the end.
    /// </summary>
    public IEnumerator WriteText(string text)
    {
        IsTyping = true;
        LastText.text = text;
        //보여지기 시작할 때 다 다 다 따 이런식
        LastText.alignment = TMPro.TextAlignmentOptions.TopLeft;
        LastText.maxVisibleLines = 100;
        LastText.maxVisibleCharacters = 0;
        LastText.ForceMeshUpdate();
        TMPro.TMP_TextInfo textInfo = LastText.textInfo;
        int totalVisibleCharacters = textInfo.characterCount;
        int counter = 0;
        int visibleCount = 0;

        PlayTyping();

        while (true)
        {
            // The loop breaks when counter reaches the total, so the modulo never wraps and this
            // equals counter.
            visibleCount = counter % (totalVisibleCharacters + 1);

            LastText.maxVisibleCharacters = visibleCount;

            if (visibleCount >= totalVisibleCharacters)
            {
                IsTyping = false;
                source.Stop();
                break;
            }

            counter += 1;

            yield return new WaitForSeconds(0.025f);
        }
    }

    public IEnumerator WriteTextLast(string text, int num = 0)
    {
        // A large character limit undoes any limit left by WriteText, so this method controls only
        // how many lines show.
        LastText.maxVisibleCharacters = 100000;
        LastText.text = text;

        //이 부분 다 줄 다 줄 다 줄
        LastText.alignment = TMPro.TextAlignmentOptions.Top;
        LastText.maxVisibleLines = 0;

        LastText.ForceMeshUpdate();
        TMPro.TMP_TextInfo textInfo = LastText.textInfo;
        int totalVisibleLines = textInfo.lineCount;
        int counter = 0;
        int visibleCount = 0;

        // Shows one more line each second, with a kick after each. For 3 lines, the counts 0, 1, 2
        // and 3 appear a second apart, then one more second passes before EndingEnded.
        while (true)
        {
            visibleCount = counter % (totalVisibleLines + 1);

            LastText.maxVisibleLines = visibleCount;

            if (visibleCount >= totalVisibleLines)
            {
                yield return new WaitForSeconds(1f);
                EndingEnded(num);
                break;
            }

            counter += 1;

            yield return new WaitForSeconds(1f);

            PlaySFX();
        }
    }

    public void EndingEnded(int num)
    {
        // Ending 4 enables the power button; every other number shows the notice panel and makes
        // it clickable.
        if (num == 4)
        {
            PowerButton.enabled = true;
        }
        else
        {
            EndingNotiCV.alpha = 1;
            EndingNotiCV.interactable = true;
            EndingNotiCV.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Works like WriteTextLast but first waits a second and switches to sprite 63. After the last
    /// line it holds 7 s and fades to black over 2 s. Then it stores CreditOn = 1 in Unity
    /// PlayerPrefs, so the flag survives loading scene 0.
    /// </summary>
    public IEnumerator WriteTextLastForRealEnding(string text)
    {
        LastText.maxVisibleCharacters = 100000;
        LastText.text = text;

        //이 부분 다 줄 다 줄 다 줄
        LastText.alignment = TMPro.TextAlignmentOptions.Top;
        LastText.maxVisibleLines = 0;

        LastText.ForceMeshUpdate();
        TMPro.TMP_TextInfo textInfo = LastText.textInfo;
        int totalVisibleLines = textInfo.lineCount;
        int counter = 0;
        int visibleCount = 0;

        yield return new WaitForSeconds(1f);
        ChangeSprite(63);
        PlaySFX();
        while (true)
        {
            visibleCount = counter % (totalVisibleLines + 1);

            LastText.maxVisibleLines = visibleCount;

            if (visibleCount >= totalVisibleLines)
            {
                yield return new WaitForSeconds(7f);
                BlackForAll.CrossFadeAlpha(1, 2f, false);
                yield return new WaitForSeconds(2f);

                //flag that Credit must on.
                PlayerPrefs.SetInt("CreditOn", 1);

                SceneManager.LoadScene(0);
                break;
            }

            counter += 1;

            yield return new WaitForSeconds(1);

            PlaySFX();
        }
    }

    /// <summary>
    /// Same sequence as the real ending, but with sprite 101.
    /// </summary>
    public IEnumerator WriteTextLastForReplicaEnding(string text)
    {
        LastText.maxVisibleCharacters = 100000;
        LastText.text = text;

        //이 부분 다 줄 다 줄 다 줄
        LastText.alignment = TMPro.TextAlignmentOptions.Top;
        LastText.maxVisibleLines = 0;

        LastText.ForceMeshUpdate();
        TMPro.TMP_TextInfo textInfo = LastText.textInfo;
        int totalVisibleLines = textInfo.lineCount;
        int counter = 0;
        int visibleCount = 0;

        yield return new WaitForSeconds(1f);
        ChangeSprite(101);
        PlaySFX();
        while (true)
        {
            visibleCount = counter % (totalVisibleLines + 1);

            LastText.maxVisibleLines = visibleCount;

            if (visibleCount >= totalVisibleLines)
            {
                yield return new WaitForSeconds(7f);
                BlackForAll.CrossFadeAlpha(1, 2f, false);
                yield return new WaitForSeconds(2f);

                //flag that Credit must on.
                PlayerPrefs.SetInt("CreditOn", 1);

                SceneManager.LoadScene(0);
                break;
            }

            counter += 1;

            yield return new WaitForSeconds(1);

            PlaySFX();
        }
    }

    void Start()
    {
        // The font path comes from the TMP_FONT localization key, matching the current language.
        LastText.font = Resources.Load<TMPro.TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        LastText.text = string.Empty;
        BlackForAll.CrossFadeAlpha(0, 0, false);
    }

    public void EndingStart()
    {
        StartCoroutine("AppStart");
    }

    /// <summary>
    /// Waits 0.1 s, then scales the object to 1 and fades the group in over 0.3 s. iTween calls
    /// AppGroupAlpha by name on each update, so renaming that method breaks the fade. Touch is
    /// enabled once the fade has had time to finish.
    /// </summary>
    IEnumerator AppStart()
    {
        yield return new WaitForSeconds(0.1f);
        EndingCV.interactable = true;
        EndingCV.blocksRaycasts = true;
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.3f);
        iTween.ValueTo(gameObject, iTween.Hash("from", EndingCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
        yield return new WaitForSeconds(0.3f);
        GameController.me.IsTouchAvailable = true;
    }

    public void EndingStop()
    {
        StartCoroutine("AppStop");
    }

    /// <summary>
    /// Reloads the current scene after a 0.7 s fade; the raised touch stack is not lowered here.
    /// </summary>
    IEnumerator AppStop()
    {
        GameController.me.UpTouchStack();
        BlackForAll.CrossFadeAlpha(1, 0.7f, false);
        BlackForAll.raycastTarget = true;
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void RestartTheGame()
    {
        StartCoroutine("RestartTheGameIE");
    }

    /// <summary>
    /// Same fade as AppStop, but loads build index 0.
    /// </summary>
    IEnumerator RestartTheGameIE()
    {
        GameController.me.UpTouchStack();
        BlackForAll.CrossFadeAlpha(1, 0.7f, false);
        BlackForAll.raycastTarget = true;
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene(0);
    }

    public void EndingStopForLoading()
    {
        StartCoroutine("AppStopForLoading");
    }

    /// <summary>
    /// Fades to black first, so the reset below is hidden. Then it stops save layers, empties both
    /// timeline lists, clears the text and hides the notice panel before starting
    /// GraphicController.EndingToMain. After 0.8 s the overlay fades back out, and only then are
    /// raycasts released and the touch stack lowered.
    /// </summary>
    IEnumerator AppStopForLoading()
    {
        GameController.me.UpTouchStack();
        BlackForAll.CrossFadeAlpha(1, 0.5f, false);
        BlackForAll.raycastTarget = true;
        yield return new WaitForSeconds(0.5f);

        //strange things to fix errors.
        SavePointControl.me.LayerStop();
        TimeLineControl.me.MList.Clear();
        TimeLineControl.me.CList.Clear();

        LastText.text = string.Empty;

        EndingNotiCV.alpha = 0;
        EndingNotiCV.interactable = false;
        EndingNotiCV.blocksRaycasts = false;
        StartCoroutine(GraphicController.me.EndingToMain());
        yield return new WaitForSeconds(0.8f);
        BlackForAll.CrossFadeAlpha(0, 0.5f, false);
        yield return new WaitForSeconds(0.5f);
        BlackForAll.raycastTarget = false;
        GameController.me.DownTouchStack();
    }

    private void AppGroupAlpha(float alpha)
    {
        EndingCV.alpha = alpha;
    }

    void PlaySFX()
    {
        // Stop also cuts a typing loop that is still running before the kick plays.
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.Stop();
            source.PlayOneShot(Kick, 1f);
        }
    }

    void PlayTyping()
    {
        if (PlayerPrefsControl.me.GetVars("SFX") == 1)
        {
            source.Stop();
            // The typing clip loops until WriteText calls Stop.
            source.clip = Typing;
            source.loop = true;
            source.Play();
        }
    }
}
