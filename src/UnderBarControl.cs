/*
 * Drives the bottom navigation bar of the phone interface, reached by other scripts through the
 * static instance me. ShowBar first recomputes which buttons are usable for the current screen,
 * then slides and fades the bar in; HideBar slides and fades it out. UpdateBarState reads
 * GameController.me.liveScreen and each app's own screen state to enable the Back, List, Dial,
 * Newsfeed, Log and Info buttons. UpdateNameForMessage only stores a name, which appears the next
 * time UpdateBarState runs on a message detail screen. Click handlers act only when touch is
 * available and isOn is true, which holds only once the show animation has finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

public class UnderBarControl : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so if a second instance wakes it replaces the first as the one other
	/// scripts reach.
	/// </summary>
	public static UnderBarControl me = null;

	public Button BackButton;
	public Button ListButton;
	public Button DialButton;

	public Image BackButtonImage;
	public Image ListButtonImage;
	public Image DialButtonImage;

	public Button NewsfeedButton;
	public Image NewsfeedImage;

	public Button LogButton;
	public Image LogImage;

	public Button InfoButton;
	public Image InfoImage;
	
	public Image Background;

	public TextMeshProUGUI NameText;
	/// <summary>
	/// Written by UpdateNameForMessage and copied into NameText only when UpdateBarState runs on a
	/// non-list message screen.
	/// </summary>
	private string nameString;
	private int eventNumber = 0;

	public CanvasGroup UnderBarCV;
	/// <summary>
	/// True from the end of the show animation until a hide starts; every click handler checks it
	/// so taps while the bar slides are ignored.
	/// </summary>
	private bool isOn = false;

	void Awake()
	{
		me = this;
	}

	void Start () 
	{
		// The font asset path comes from the localization table, so the name label gets a
		// per-language TMP font loaded from Resources.
		NameText.font = (TMP_FontAsset)Resources.Load(ScriptLocalization.Get("TMP_FONT"), typeof(TMP_FontAsset));
	}

	public void UpdateBarState()
	{
		// Cleared on every update so a contact name does not stay visible after leaving the
		// message detail.
		NameText.text = string.Empty;

		// All interactivity starts off; the current screen turns on the buttons it needs.
		BackButton.interactable = false;		BackButtonImage.raycastTarget = false;
		ListButton.interactable = false;		ListButtonImage.raycastTarget = false;
		DialButton.interactable = false;		DialButtonImage.raycastTarget = false;
		NewsfeedButton.interactable = false;	NewsfeedImage.raycastTarget = false;
		LogButton.interactable = false;			LogImage.raycastTarget = false;
		InfoButton.interactable = false;		InfoImage.raycastTarget = false;

		// Branches only switch buttons on; anything a branch leaves alone stays off from the reset
		// above.
		if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL)
		{
			BackButton.interactable = true;			BackButtonImage.raycastTarget = true;
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.PHONE)
		{
			// List and Dial are offered only while no call has been answered.
			if (PhoneAppControl.me.answered == false)
			{
				ListButton.interactable = true;		ListButtonImage.raycastTarget = true;
				DialButton.interactable = true;		DialButtonImage.raycastTarget = true;
			}
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.FACEBOOK)
		{
			// Only a stored value of exactly 2 enables the Newsfeed and Log buttons.
			if (PlayerPrefsControl.me.GetVars("PassCodeFound") == 2)
			{
				NewsfeedButton.interactable = true;	NewsfeedImage.raycastTarget = true;
				LogButton.interactable = true;		LogImage.raycastTarget = true;
			}
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.TWITTER)
		{
			if (PlayerPrefsControl.me.GetVars("TwitterPassCodeFound") == 2)
			{
			}
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE)
		{
			// Any message screen other than the list gets Back plus the cached contact name.
			if (MessageAppControl.me.liveScreen != MessageAppControl.LiveScreen.MessageList)
			{
				BackButton.interactable = true;		BackButtonImage.raycastTarget = true;
                NameText.text = nameString;
            }
		}
        else if (GameController.me.liveScreen == GameController.LiveScreen.TODO)
        {
            if (ToDoAppControl.me.liveScreen == ToDoAppControl.LiveScreen.ToDoDetail)
            {
                BackButton.interactable = true; BackButtonImage.raycastTarget = true;
            }
        }
		else if (GameController.me.liveScreen == GameController.LiveScreen.GOOGLE)
		{
			if (GoogleAppControl.me.liveScreen != GoogleAppControl.LiveScreen.Search)
			{
				BackButton.interactable = true;		BackButtonImage.raycastTarget = true;
			}
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.SETTINGS)
		{
			if (SettingsControl.me.liveScreen == SettingsControl.LiveScreen.Detail)
			{
				BackButton.interactable = true;		BackButtonImage.raycastTarget = true;
			}
		}
		else if (GameController.me.liveScreen == GameController.LiveScreen.PICTURE)
		{
			// Back is on everywhere but the album list, and Info only on the big picture, so
			// BigPicture gets both.
			if (PictureAppControl.me.liveScreen != PictureAppControl.LiveScreen.AlbumList)
			{
				BackButton.interactable = true;		BackButtonImage.raycastTarget = true;
			}
			if (PictureAppControl.me.liveScreen == PictureAppControl.LiveScreen.BigPicture)
			{
				InfoButton.interactable = true;		InfoImage.raycastTarget = true;
			}
		}
	}

    public void UpdateNameForMessage(string mName, int eventNum = 0)
    {
        // The teacher name matches as stored or fully upper-cased, and is shown as a localized
        // short form.
        if (mName == EventController_LB.me.nameOfTeacher || mName == EventController_LB.me.nameOfTeacher.ToUpper())
        {
            nameString = ScriptLocalization.Get("LB_NAME_OF_TEACHER_SHORT");
        }
        else if (mName == EventController_LB.me.numberOfHarajuku || mName == EventController_LB.me.numberOfTwitter || mName == EventController_LB.me.numberOfMan)
        {
            // These three numbers get a TextMeshPro font tag, which applies that font asset to the
            // rest of the string.
            nameString = "<font=\"Replica6 SDF\">" + mName;
        }
        else
        {
            string whiteSpace = " ";
            string middleDot = "・";
            string middleDot2 = "·";
            // Other names are cut before the first separator, checked in order: wide middle dot,
            // narrow middle dot, then space. For example "AB CD" becomes "AB", and a name that
            // contains both a dot and a space is cut at the dot.
            if (mName.Contains(middleDot))
            {
                nameString = mName.Substring(0, mName.IndexOf(middleDot));
            }
            else if (mName.Contains(middleDot2))
            {
                nameString = mName.Substring(0, mName.IndexOf(middleDot2));
            }
            else if (mName.Contains(whiteSpace))
            {
                nameString = mName.Substring(0, mName.IndexOf(whiteSpace));
            }
            else
            {
                nameString = mName;
            }
        }
        eventNumber = eventNum;
    }

	public void ShowBar()
	{
		UpdateBarState();
		// Buttons are recomputed before the bar appears so it never shows a stale state.
		StartCoroutine("ShowBarNow");
	}

	public void HideBar()
	{
		StartCoroutine("HideBarNow");
	}

	IEnumerator ShowBarNow()
	{
		// The group accepts input at once, but the handlers still refuse clicks until isOn is set
		// 0.3 s later.
		UnderBarCV.interactable = true;
		UnderBarCV.blocksRaycasts = true;
		// Slides to local y 0 while alpha tweens from its current value, so a show started partway
		// through a hide continues from the alpha already reached.
		iTween.MoveTo
			(this.gameObject, iTween.Hash
			(
				"y", 0f,
				"islocal", true,
				"time", 0.3f,
				"easetype", iTween.EaseType.easeOutQuart
			));
		iTween.ValueTo
			(this.gameObject, iTween.Hash
			(
				"from", UnderBarCV.alpha,
				"to", 1f, 
				"time", 0.3f, 
				"onupdate", "UnderBarGroupAlpha"
			));
		// The wait matches the 0.3 s tween time, so isOn flips only after both tweens end.
		yield return new WaitForSeconds(0.3f);
		isOn = true;
	}

	IEnumerator HideBarNow()
	{
		// Cleared first so taps are refused for the whole hide.
		isOn = false;
		iTween.MoveTo
			(this.gameObject, iTween.Hash
			(
				"y", -20f,
				"islocal", true,
				"time", 0.3f,
				"easetype", iTween.EaseType.easeOutQuart
			));
		iTween.ValueTo
			(this.gameObject, iTween.Hash
			(
				"from", UnderBarCV.alpha,
				"to", 0f, 
				"time", 0.3f, 
				"onupdate", "UnderBarGroupAlpha"
			));
		yield return new WaitForSeconds(0.3f);
		// The group keeps blocking raycasts until it has faded, then lets taps reach whatever lies
		// beneath.
		UnderBarCV.interactable = false;
		UnderBarCV.blocksRaycasts = false;
	}

	/// <summary>
	/// Called by iTween's onupdate on each step with the interpolated alpha.
	/// </summary>
	void UnderBarGroupAlpha(float alpha)
	{
		UnderBarCV.alpha = alpha;
	}

	public void HomeButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && isOn)
		{
			KeyPadControl.me.HidePad();
			GraphicController.me.HomeButton();
		}
	}

	public void BackButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && isOn)
		{
			KeyPadControl.me.HidePad();
			// Back is routed by the current screen; screens without a branch here do nothing.
			if (GameController.me.liveScreen == GameController.LiveScreen.EMERGENCY_CALL)
			{
                GraphicController.me.CallToPassClicked();
			}
			else if (GameController.me.liveScreen == GameController.LiveScreen.MESSAGE)
			{
				MessageAppControl.me.DetailToList();
			}
            else if (GameController.me.liveScreen == GameController.LiveScreen.TODO)
            {
                ToDoAppControl.me.DetailToList();
            }
			else if (GameController.me.liveScreen == GameController.LiveScreen.SETTINGS)
			{
				SettingsControl.me.DetailToMenus();
			}
			else if (GameController.me.liveScreen == GameController.LiveScreen.PICTURE)
			{
				// Steps back one level: thumbnail to albums, big picture to thumbnail; nothing
				// happens on the album list.
				if (PictureAppControl.me.liveScreen == PictureAppControl.LiveScreen.Thumbnail)
				{
					PictureAppControl.me.ThumbnailToAlbums();
				}
				else if (PictureAppControl.me.liveScreen == PictureAppControl.LiveScreen.BigPicture)
				{
					PictureAppControl.me.BigPictureToThumbnail();
				}
			}
			else if (GameController.me.liveScreen == GameController.LiveScreen.GOOGLE)
			{
				GoogleAppControl.me.BackButtonClicked();
			}
		}
	}

	public void PhoneCallListButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && isOn)
		{
			PhoneAppControl.me.DialToHistory();
		}
	}

	public void PhonePadButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && isOn)
		{
			PhoneAppControl.me.HistoryToDial();
		}
	}

	public void NameTagClicked()
	{
		if (GameController.me.IsTouchAvailable && isOn)
		{
			AchievementControl.me.AchievedOrNot(0, false);
		}
	}

    public void NewsfeedButtonClicked()
    {
		if (GameController.me.IsTouchAvailable && isOn)
		{
            // Newsfeed shows a localized pop-up instead of switching the view.
            AlarmControl.me.PopUp(ScriptLocalization.Get("LB_FACEBOOK_6"));
        }
    }

	public void InfoButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && isOn)
		{
			PictureAppControl.me.InfoButtonClicked();
		}
	}
}
