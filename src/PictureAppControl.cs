/*
 * Drives a phone-style picture viewer with three panels: an album list, a thumbnail grid and a
 * single large picture. The panels sit side by side and are reached by sliding the whole object
 * horizontally in steps of 151 units (x 0, -151, -302). Public click handlers start coroutines
 * that fade the target CanvasGroup through iTween callbacks, slide, wait 0.3 seconds, then record
 * the new liveScreen and refresh the under-bar. Each transition raises GameController's touch
 * stack first and lowers it last, so those calls must stay paired. Thumbnail objects are pooled
 * and reused whenever the grid is rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using I2.Loc;

public class PictureAppControl : MonoBehaviour
{
    /// <summary>
    /// Records which panel is showing; AppStop reads it to choose the return transition, and each
    /// transition sets it only after its 0.3 second wait.
    /// </summary>
    public enum LiveScreen
    {
        AlbumList = 0,
        Thumbnail = 1,
        BigPicture = 2
    };

    /// <summary>
    /// Singleton reference set in Awake; ThumbnailButton reaches the app through it, and a later
    /// Awake would overwrite it.
    /// </summary>
    public static PictureAppControl me;


    /// <summary>
    /// Panel groups faded by the *GroupAlpha callbacks; BigCV and BigSecretCV share the big-picture
    /// slot, one used for regular pictures and one for secret ones.
    /// </summary>
    public CanvasGroup AppCV;
    public CanvasGroup ThumbCV;
    public CanvasGroup BigCV;
    public CanvasGroup BigSecretCV;

    [HideInInspector]
    public LiveScreen liveScreen;


    public Image FirstIcon;

    public TextMeshProUGUI AlbumsText;
    public TextMeshProUGUI CamerarollText;
    public TextMeshProUGUI PPText;
    public TextMeshProUGUI FirstNum;
    public TextMeshProUGUI SecondNum;

    /// <summary>
    /// Selected album: 1 means the camera-roll list (PicturesList); any other value means the
    /// secret list.
    /// </summary>
    private int albumIndex;
    /// <summary>
    /// Pool of instantiated thumbnail objects, index-aligned with the pictures of the album shown;
    /// it is created in Start, so ThumbnailListUp must not run before Start.
    /// </summary>
    List<GameObject> madeThumnailList;
    public List<Pictures> PicturesList;
    public List<SecretPictures> SecretPicturesList;


    public GameObject ThumnailListPrefab;
    public Transform ParentOfThumnail;

    public TextMeshProUGUI ThumbnailTitle;
    public Image BigImage;
    public TextMeshProUGUI BigPictureFile;
    public TextMeshProUGUI BigPictureDate;
    public TextMeshProUGUI BigPictureTitle;
    public TextMeshProUGUI BigPictureLoc;
    public TextMeshProUGUI BigPictureWith;
    public ScrollSnapRect ScrollRectIdle;
    public CanvasGroup InfoCanvas;
    /// <summary>
    /// Whether the info overlay is visible; SetBigPicture forces it off and InfoButtonClicked flips
    /// it.
    /// </summary>
    private bool infoIsOn;

    /// <summary>
    /// 1 for a regular picture, any other value for a secret one; SetBigPicture sets it from its
    /// optional argument.
    /// </summary>
    public int IsIdleOrSecret = 1;

    void Awake()
    {
        me = this;

        // Both lists start empty here and must be filled before the app opens, because AlbumListUp
        // reads PicturesList[0].
        PicturesList = new List<Pictures>();
        SecretPicturesList = new List<SecretPictures>();
    }

    void Start()
    {
        // The app starts shrunk to 70%; AppStartIE scales it to full size and AppStopIE scales it
        // back to this size.
        gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        madeThumnailList = new List<GameObject>();
    }

    public void AppStart()
    {
        // Started by name, so it could be stopped with StopCoroutine("AppStartIE").
        StartCoroutine("AppStartIE");
    }

    IEnumerator AppStartIE()
    {
        GameController.me.UpTouchStack();

        // Short delay before the panel becomes clickable and the album counts are refreshed.
        yield return new WaitForSeconds(0.1f);
        AppCV.interactable = true;
        AppCV.blocksRaycasts = true;
        AlbumListUp();

        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
        // iTween calls AppGroupAlpha by name with each interpolated value; renaming that method
        // stops the fade without any error.
        iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha,
                                               "to", 1f,
                                               "time", 0.3f,
                                               "onupdate", "AppGroupAlpha"));

        // Waits out the 0.3 second scale and fade before the game marks the picture screen as live
        // and shows the bar.
        yield return new WaitForSeconds(0.3f);

        GameController.me.liveScreen = GameController.LiveScreen.PICTURE;

        UnderBarControl.me.ShowBar();
        GameController.me.DownTouchStack();
    }

    public void AppStop()
    {
        StartCoroutine("AppStopIE");
    }

    IEnumerator AppStopIE()
    {
        GameController.me.UpTouchStack();

        // A deeper panel is first slid back to the album list, so the next AppStart opens at the
        // albums; that transition runs as its own coroutine with its own touch-stack pair,
        // alongside this one.
        if (liveScreen == LiveScreen.Thumbnail)
        {
            ThumbnailToAlbums();
        }
        else if (liveScreen == LiveScreen.BigPicture)
        {
            BigPictureToAlbums();
        }

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f),
                                               "time", 0.3f,
                                               "easetype", iTween.EaseType.easeInQuint));

        iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha,
                                               "to", 0f,
                                               "time", 0.2f,
                                               "onupdate", "AppGroupAlpha"));

        UnderBarControl.me.HideBar();
        KeyPadControl.me.HidePad();

        yield return new WaitForSeconds(0.3f);

        // Input is switched off only after the wait, once the 0.2 second fade to zero has
        // finished.
        AppCV.interactable = false;
        AppCV.blocksRaycasts = false;

        GameController.me.DownTouchStack();
    }

    public void AlbumsToThumbnail()
    {
        StartCoroutine(AlbumsToThumbnailIE());
    }

    IEnumerator AlbumsToThumbnailIE()
    {
        GameController.me.UpTouchStack();

        // Slides one panel width left (x -151) to bring the thumbnail grid into view; without
        // "islocal" iTween moves in world space.
        iTween.MoveTo(gameObject, iTween.Hash("x", -151f,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", ThumbCV.alpha,
                                                      "to", 1f,
                                                      "time", 0.2f,
                                                      "onupdate", "ThumbnailGroupAlpha"));

        yield return new WaitForSeconds(0.3f);

        // liveScreen changes only after the wait, so anything reading it during the slide still
        // sees AlbumList.
        liveScreen = LiveScreen.Thumbnail;

        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void ThumbnailToBigPicture()
    {
        StartCoroutine(ThumbnailToBigPictureIE());
    }

    IEnumerator ThumbnailToBigPictureIE()
    {
        GameController.me.UpTouchStack();

        // Two panel widths left brings the big-picture panel into view.
        iTween.MoveTo(gameObject, iTween.Hash("x", -302f,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", BigCV.alpha,
                                                      "to", 1f,
                                                      "time", 0.2f,
                                                      "onupdate", "BigPictureGroupAlpha"));

        yield return new WaitForSeconds(0.3f);
        // BigCV becomes clickable only after the slide; the return transitions switch it off as
        // soon as they start.
        BigCV.interactable = true;
        BigCV.blocksRaycasts = true;

        liveScreen = LiveScreen.BigPicture;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void ThumbnailToBigSecretPicture()
    {
        StartCoroutine(ThumbnailToBigSecretPictureIE());
    }

    /// <summary>
    /// Same slide as ThumbnailToBigPictureIE, but fades in and enables BigSecretCV; liveScreen
    /// still becomes BigPicture, so the return transitions treat both groups alike.
    /// </summary>
    IEnumerator ThumbnailToBigSecretPictureIE()
    {
        GameController.me.UpTouchStack();

        iTween.MoveTo(gameObject, iTween.Hash("x", -302f,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", BigSecretCV.alpha,
                                                      "to", 1f,
                                                      "time", 0.2f,
                                                      "onupdate", "BigSecretPictureGroupAlpha"));

        yield return new WaitForSeconds(0.3f);
        BigSecretCV.interactable = true;
        BigSecretCV.blocksRaycasts = true;

        liveScreen = LiveScreen.BigPicture;
        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void BigPictureToThumbnail()
    {
        StartCoroutine(BigPictureToThumbnailIE());
    }

    IEnumerator BigPictureToThumbnailIE()
    {
        GameController.me.UpTouchStack();

        // The grid is rebuilt before sliding back, using the albumIndex chosen earlier, so changes
        // to the lists appear on return.
        ThumbnailListUp();

        iTween.MoveTo(gameObject, iTween.Hash("x", -151f,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));
        iTween.ValueTo(gameObject, iTween.Hash("from", BigCV.alpha,
                                                      "to", 0f,
                                                      "time", 0.2f,
                                                      "onupdate", "BigPictureGroupAlpha"));

        // Both big-picture groups are faded and disabled because either may be the visible one;
        // fading an already hidden group leaves it at zero.
        iTween.ValueTo(gameObject, iTween.Hash("from", BigSecretCV.alpha,
                                                      "to", 0f,
                                                      "time", 0.2f,
                                                      "onupdate", "BigSecretPictureGroupAlpha"));
        BigCV.interactable = false;
        BigCV.blocksRaycasts = false;
        BigSecretCV.interactable = false;
        BigSecretCV.blocksRaycasts = false;

        yield return new WaitForSeconds(0.3f);

        liveScreen = LiveScreen.Thumbnail;

        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void ThumbnailToAlbums()
    {
        StartCoroutine(ThumbnailToAlbumsIE());
    }

    IEnumerator ThumbnailToAlbumsIE()
    {
        GameController.me.UpTouchStack();

        // Album counts and the first icon are refreshed before the slide back.
        AlbumListUp();

        iTween.MoveTo(gameObject, iTween.Hash("x", 0f,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));

        iTween.ValueTo(gameObject, iTween.Hash("from", ThumbCV.alpha,
                                                      "to", 0f,
                                                      "time", 0.2f,
                                                      "onupdate", "ThumbnailGroupAlpha"));

        yield return new WaitForSeconds(0.3f);

        liveScreen = LiveScreen.AlbumList;

        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    public void BigPictureToAlbums()
    {
        StartCoroutine(BigPictureToAlbumsIE());
    }

    IEnumerator BigPictureToAlbumsIE()
    {
        GameController.me.UpTouchStack();

        AlbumListUp();
        // Jumps straight from the big picture to the albums (x 0), so all three deeper groups fade
        // here: both big-picture groups and the thumbnail grid.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f,
                                              "time", 0.3f,
                                              "easetype", iTween.EaseType.easeInQuint));

        iTween.ValueTo(gameObject, iTween.Hash("from", BigCV.alpha,
                                                      "to", 0f,
                                                      "time", 0.2f,
                                                      "onupdate", "BigPictureGroupAlpha"));

        iTween.ValueTo(gameObject, iTween.Hash("from", BigSecretCV.alpha,
                                                  "to", 0f,
                                                  "time", 0.2f,
                                                  "onupdate", "BigSecretPictureGroupAlpha"));


        BigCV.interactable = false;
        BigCV.blocksRaycasts = false;
        BigSecretCV.interactable = false;
        BigSecretCV.blocksRaycasts = false;

        iTween.ValueTo(gameObject, iTween.Hash("from", ThumbCV.alpha,
                                              "to", 0f,
                                              "time", 0.2f,
                                              "onupdate", "ThumbnailGroupAlpha"));

        yield return new WaitForSeconds(0.3f);

        liveScreen = LiveScreen.AlbumList;

        UnderBarControl.me.UpdateBarState();
        GameController.me.DownTouchStack();
    }

    /// <summary>
    /// These four setters are the iTween "onupdate" targets; iTween finds them by name, so their
    /// names must match the strings passed in the transitions.
    /// </summary>
    void AppGroupAlpha(float alpha)
    {
        AppCV.alpha = alpha;
    }

    void ThumbnailGroupAlpha(float alpha)
    {
        ThumbCV.alpha = alpha;
    }

    void BigPictureGroupAlpha(float alpha)
    {
        BigCV.alpha = alpha;
    }

    void BigSecretPictureGroupAlpha(float alpha)
    {
        BigSecretCV.alpha = alpha;
    }

    void AlbumListUp()
    {
        // Resets the idle scroll view to page 0 and shows a square crop of the first regular
        // picture as the album icon; for example 12 regular and 3 secret pictures produce the
        // labels "12" and "3".
        SetScrollRectPos(0);
        FirstIcon.sprite = MakeThumbnail(PicturesList[0].BigPicture);
        FirstNum.text = PicturesList.Count.ToString();
        SecondNum.text = SecretPicturesList.Count.ToString();
        // Each label reloads its font from Resources, using the path returned for the localization
        // key, so the labels follow the current language whenever the album list is shown.
        AlbumsText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        AlbumsText.text = ScriptLocalization.Get("LB_PIC_ALBUM");

        CamerarollText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        CamerarollText.text = ScriptLocalization.Get("LB_PIC_CAMERA");

        PPText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        PPText.text = ScriptLocalization.Get("LB_PIC_PP");
    }

    public void AlbumButtonClicked(int num)
    {
        if(GameController.me.IsTouchAvailable)
        {
            // The transition coroutine runs up to its first wait before albumIndex is set, but it
            // does not read albumIndex, so the grid below is built for the newly chosen album.
            AlbumsToThumbnail();
            albumIndex = num;
            ThumbnailListUp();
        }
    }

    public void PrivateButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            // The passcode event starts only while the first flag is 0 and the second is nonzero;
            // neither flag is changed here, so it starts again on later clicks while they keep
            // those values.
            if (PlayerPrefsControl.me.GetVars("SMSForPrivatePic") == 0 && PlayerPrefsControl.me.GetVars("TerrorEvidence") != 0)
            {
                StartCoroutine(EventController_LB.me.PictureAppPassCode());
            }

            // The to-do is added once, because the flag is set to 1 right after.
            if (PlayerPrefsControl.me.GetVars("WhatIsPrivatePicPass") == 0)
            {
                ToDoAppControl.me.ToDoReceive(ScriptLocalization.Get("LB_TODO_3_16"), string.Empty, 16, false, false);
                PlayerPrefsControl.me.SetVars("WhatIsPrivatePicPass", 1);
            }
            // The keypad appears on every accepted click, whatever the flags.
            KeyPadControl.me.ShowPad();
        }
    }

    public void ThumbnailListUp()
    {
        ThumbnailTitle.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));

        if (albumIndex == 1)
        {
            ThumbnailTitle.text = ScriptLocalization.Get("LB_PIC_CAMERA");
        }
        else
        {
            ThumbnailTitle.text = ScriptLocalization.Get("LB_PIC_PP");
        }

        int listSize = 0;

        // Pooled objects are reconfigured in place, and new ones are instantiated only when the
        // album has more pictures than the pool; each button gets its list index so a click can
        // find the same picture again.
        if (albumIndex == 1)        //from Idle
        {
            for (int i = 0; i < PicturesList.Count; i++)
            {
                if (madeThumnailList.Count > i)
                {
                    madeThumnailList[i].GetComponent<ThumbnailButton>().SetThumbnailButton(PicturesList[i], i);
                }
                else
                {
                    GameObject madeThumnail = Instantiate(ThumnailListPrefab);
                    madeThumnailList.Add(madeThumnail);
                    madeThumnail.transform.SetParent(ParentOfThumnail);
                    // SetParent keeps world scale by default, which can change local scale, so
                    // local scale is reset to 1 afterwards.
                    madeThumnail.transform.localScale = new Vector3(1f, 1f, 1f);
                    madeThumnail.GetComponent<ThumbnailButton>().SetThumbnailButton(PicturesList[i], i);
                }
                listSize++;
            }

        }
        else        //from Secret
        {
            for (int i = 0; i < SecretPicturesList.Count; i++)
            {
                if (madeThumnailList.Count > i)
                {
                    madeThumnailList[i].GetComponent<ThumbnailButton>().SetSecretThumbnailButton(SecretPicturesList[i], i);
                }
                else
                {
                    GameObject madeThumnail = Instantiate(ThumnailListPrefab);
                    madeThumnailList.Add(madeThumnail);
                    madeThumnail.transform.SetParent(ParentOfThumnail);
                    madeThumnail.transform.localScale = new Vector3(1f, 1f, 1f);
                    madeThumnail.GetComponent<ThumbnailButton>().SetSecretThumbnailButton(SecretPicturesList[i], i);
                }
                listSize++;
            }
        }

        // Extra objects are removed from the end backwards so RemoveAt never shifts an index still
        // to be visited; a pool of 5 with 3 pictures destroys index 4, then 3, leaving 3, and an
        // empty album removes every object.
        if (madeThumnailList.Count > listSize)
        {
            for (int i = madeThumnailList.Count - 1; i > listSize - 1; i--)
            {
                Destroy(madeThumnailList[i]);
                madeThumnailList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Destroys every pooled thumbnail and empties the pool, so the next ThumbnailListUp
    /// instantiates all of them again.
    /// </summary>
    public void ResetAllThumnailPrepabs()
    {
        for (int i = 0; i < madeThumnailList.Count; i++)
        {
            Destroy(madeThumnailList[i]);
        }
        madeThumnailList.Clear();

    }

    /// <summary>
    /// Forwards to ScrollSnapRect.SetPage; AlbumListUp passes 0, and a regular thumbnail passes its
    /// own index.
    /// </summary>
    public void SetScrollRectPos(int num)
    {
        ScrollRectIdle.SetPage(num);
    }

    public void SetBigPicture(int num, int isIdleOrSecret=1)
    {
        BigPictureTitle.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        BigPictureLoc.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
        BigPictureWith.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));

        // 1 selects PicturesList and any other value SecretPicturesList, matching the 1 and 2 that
        // ThumbnailButton passes.
        IsIdleOrSecret = isIdleOrSecret;

        // Each picture opens with the info overlay hidden, whatever state the previous picture
        // left it in.
        infoIsOn = false;
        InfoCanvas.alpha = 0f;
        InfoCanvas.blocksRaycasts = false;
        InfoCanvas.interactable = false;

        if (IsIdleOrSecret == 1)
        {
            BigPictureFile.text = PicturesList[num].FileName;
            // Year, month and day are each followed by a period and a space; ToUpper leaves the
            // digits unchanged.
            BigPictureDate.text = string.Format("{0:yyyy}. {0:MM}. {0:dd}.", PicturesList[num].Date).ToUpper();
            BigPictureTitle.text = PicturesList[num].Title;
            BigPictureWith.text = PicturesList[num].With;

            BigPictureLoc.text = PicturesList[num].Location;

            // The mesh is regenerated first so the line count reflects the new location text
            // rather than the previous one.
            BigPictureLoc.ForceMeshUpdate();
            var numberOfLine = BigPictureLoc.GetTextInfo(BigPictureLoc.text).lineCount;
            // The location box is 9 units tall per line; a location that wraps to 3 lines gets a
            // height of 27.
            BigPictureLoc.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 9f * numberOfLine);


            // A single line is pinned to the top of the box and several lines to the bottom; the
            // mesh is rebuilt again afterwards so the new alignment is drawn.
            if (numberOfLine == 1)
            {
                BigPictureLoc.alignment = TextAlignmentOptions.TopLeft;
            }
            else
            {
                BigPictureLoc.alignment = TextAlignmentOptions.BottomLeft;
            }
            BigPictureLoc.ForceMeshUpdate();

            // All event numbers are cleared before any is assigned, so a number from the
            // previously shown picture never stays on these fields.
            ResetEventInt();

            // Only the values 61, 62 and 7 are copied to the location button; any other
            // IntForEvent leaves every field at 0. Value 7 also sets the long-press trigger and
            // gives the With field the number 19.
            if (PicturesList[num].IntForEvent == 61)
            {
                BigPictureLoc.gameObject.GetComponent<BigPictureButton>().EventNum = 61;
            }
            else if (PicturesList[num].IntForEvent == 62)
            {
                BigPictureLoc.gameObject.GetComponent<BigPictureButton>().EventNum = 62;
            }
            else if (PicturesList[num].IntForEvent == 7)
            {
                BigPictureLoc.gameObject.GetComponent<BigPictureButton>().EventNum = 7;
                BigPictureLoc.gameObject.GetComponent<LongPressEventTrigger>().num = 7;

                BigPictureWith.gameObject.GetComponent<BigPictureButton>().EventNum = 19;
            }
        }
        else
        {
            BigPictureFile.text = SecretPicturesList[num].FileName;
            BigPictureDate.text = string.Format("{0:yyyy}. {0:MM}. {0:dd}.", SecretPicturesList[num].Date).ToUpper();
            BigPictureTitle.text = SecretPicturesList[num].Title;
            BigPictureLoc.text = SecretPicturesList[num].Location;
            BigPictureWith.text = SecretPicturesList[num].With;

            BigPictureLoc.ForceMeshUpdate();
            var numberOfLine = BigPictureLoc.GetTextInfo(BigPictureLoc.text).lineCount;
            BigPictureLoc.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 9f * numberOfLine);


            if (numberOfLine == 1)
            {
                BigPictureLoc.alignment = TextAlignmentOptions.TopLeft;
            }
            else
            {
                BigPictureLoc.alignment = TextAlignmentOptions.BottomLeft;
            }
            BigPictureLoc.ForceMeshUpdate();
            // Secret pictures never receive event numbers; after this reset every field stays at
            // 0.
            ResetEventInt();
        }

    }

    /// <summary>
    /// Each of these text objects must carry a BigPictureButton component, and the location object
    /// also a LongPressEventTrigger, or GetComponent returns null.
    /// </summary>
    private void ResetEventInt()
    {
        BigPictureFile.gameObject.GetComponent<BigPictureButton>().EventNum = 0;
        BigPictureDate.gameObject.GetComponent<BigPictureButton>().EventNum = 0;
        BigPictureTitle.gameObject.GetComponent<BigPictureButton>().EventNum = 0;
        BigPictureLoc.gameObject.GetComponent<BigPictureButton>().EventNum = 0;
        BigPictureLoc.gameObject.GetComponent<LongPressEventTrigger>().num = 0;
        BigPictureWith.gameObject.GetComponent<BigPictureButton>().EventNum = 0;
    }

    /// <summary>
    /// Visibility and input are toggled together, so a hidden overlay never catches taps.
    /// </summary>
    public void InfoButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {
            if (infoIsOn)
            {
                infoIsOn = false;
                InfoCanvas.alpha = 0f;
                InfoCanvas.blocksRaycasts = false;
                InfoCanvas.interactable = false;
            }
            else
            {
                infoIsOn = true;
                InfoCanvas.alpha = 1f;
                InfoCanvas.blocksRaycasts = true;
                InfoCanvas.interactable = true;
            }
        }
    }

    private Sprite MakeThumbnail(Sprite img)
    {
        // Crops a full-width square from the vertical middle of the whole texture: for a 300 by
        // 500 texture, y = 500/2 - 300/2 = 100, giving the rect (0, 100, 300, 300). Integer
        // division drops halves, and each call creates a new Sprite.
        return Sprite.Create(img.texture, new Rect(0, ((img.texture).height)/2 - ((img.texture).width)/2, img.texture.width, img.texture.width), new Vector2(0.5f, 0.5f));
    }
}
