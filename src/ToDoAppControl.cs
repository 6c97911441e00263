using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ToDoAppControl : MonoBehaviour
{
	public enum LiveScreen
	{
		ToDoList,
		ToDoDetail
	}

	/// <summary>
	/// Set in Awake, so it points to the most recently awakened instance.
	/// </summary>
	public static ToDoAppControl me;

	public CanvasGroup AppCV;

	public CanvasGroup DetailCV;

	[HideInInspector]
	public LiveScreen liveScreen;

	/// <summary>
	/// Row objects reused across ListUp calls; entry i shows the i-th title group.
	/// </summary>
	private List<GameObject> madeList;

	/// <summary>
	/// Resorted with its default comparison after every add and every achievement, so row order
	/// follows that sort.
	/// </summary>
	public List<ToDo> TodoList;

	public GameObject ListPrefab;

	public Transform ParentForList;

	public TextMeshProUGUI TitleText;

	public GameObject DetailPrefab;

	public string ToDoTitle;

	public Transform ParentForDetail;

	/// <summary>
	/// Detail rows reused across DetailListUp calls, one per task of the open title.
	/// </summary>
	private List<GameObject> madeDetailList;

	public CanvasGroup TutorialCV;

	public TextMeshProUGUI TutorialText;

	public Image TutorialImageThird;

	public Sprite ThirdSpriteItaly;

	public Sprite ThirdSpriteKorea;

	public Sprite ThirdSpriteJapan;

	public Sprite ThirdSpriteChina;

	public Sprite ThirdSpriteSpain;

	public Sprite ThirdSpriteTurky;

	public Sprite ThirdSpritePolish;

	public Sprite ThirdSpriteRussian;

	public Sprite ThirdSpriteGerman;

	public Sprite ThirdSpriteFrench;

	public Sprite ThirdSpritePortuguese;

	public Button GoButton;

	public ScrollSnapRect TutorialScrollRect;

	public AudioSource source;

	private void Awake()
	{
		me = this;
		TodoList = new List<ToDo>();
	}

	private void Start()
	{
		// Chooses the localized image for the third tutorial page; a language not listed here,
		// English included, keeps the sprite assigned in the scene.
		if (LocalizationManager.CurrentLanguage == "Italian")
		{
			TutorialImageThird.sprite = ThirdSpriteItaly;
		}
		else if (LocalizationManager.CurrentLanguage == "Korean")
		{
			TutorialImageThird.sprite = ThirdSpriteKorea;
		}
		else if (LocalizationManager.CurrentLanguage == "Japanese")
		{
			TutorialImageThird.sprite = ThirdSpriteJapan;
		}
		else if (LocalizationManager.CurrentLanguage == "Chinese")
		{
			TutorialImageThird.sprite = ThirdSpriteChina;
		}
		else if (LocalizationManager.CurrentLanguage == "Spanish")
		{
			TutorialImageThird.sprite = ThirdSpriteSpain;
		}
		else if (LocalizationManager.CurrentLanguage == "Turkish")
		{
			TutorialImageThird.sprite = ThirdSpriteTurky;
		}
		else if (LocalizationManager.CurrentLanguage == "Polish")
		{
			TutorialImageThird.sprite = ThirdSpritePolish;
		}
		else if (LocalizationManager.CurrentLanguage == "Russian")
		{
			TutorialImageThird.sprite = ThirdSpriteRussian;
		}
		else if (LocalizationManager.CurrentLanguage == "German")
		{
			TutorialImageThird.sprite = ThirdSpriteGerman;
		}
		else if (LocalizationManager.CurrentLanguage == "French")
		{
			TutorialImageThird.sprite = ThirdSpriteFrench;
		}
		else if (LocalizationManager.CurrentLanguage == "Portuguese")
		{
			TutorialImageThird.sprite = ThirdSpritePortuguese;
		}
		// Starts shrunk to 0.7, the same scale AppStop returns to, so AppStart's grow to 1 is the
		// opening animation.
		base.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		madeList = new List<GameObject>();
		madeDetailList = new List<GameObject>();
	}

	public void ToDoAppStart()
	{
		StartCoroutine("AppStart");
	}

	private IEnumerator AppStart()
	{
		// Blocks input until the matching DownTouchStack at the end; every Up here has one Down,
		// so an early exit would leave input locked.
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
		ListUp();
		// A stored value of 2 means the tutorial was dismissed (set by DisappearTutorial); any
		// other value shows the overlay again from its first page.
		if (PlayerPrefsControl.me.GetVars("ToDoTutorialOver") == 2)
		{
			TutorialCV.alpha = 0f;
			TutorialCV.blocksRaycasts = false;
			TutorialCV.interactable = false;
		}
		else
		{
			TutorialCV.alpha = 1f;
			TutorialCV.blocksRaycasts = true;
			TutorialCV.interactable = true;
			TutorialScrollRect.SetPage(0);
			ChangeText(0);
		}
		iTween.ScaleTo(base.gameObject, new Vector3(1f, 1f, 1f), 0.3f);
		// Fades from the current alpha rather than from 0, so reopening during a close animation
		// continues smoothly; iTween calls AppGroupAlpha by name each update.
		iTween.ValueTo(base.gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
		yield return new WaitForSeconds(0.3f);
		// Set only after the open animation, so a task arriving mid-animation is still routed as
		// if the app were off screen.
		GameController.me.liveScreen = GameController.LiveScreen.TODO;
		// While the tutorial is up the bar stays hidden; DisappearTutorial shows it when the
		// overlay closes.
		if (PlayerPrefsControl.me.GetVars("ToDoTutorialOver") == 2)
		{
			UnderBarControl.me.ShowBar();
		}
		GameController.me.DownTouchStack();
	}

	public void ToDoAppStop()
	{
		StartCoroutine("AppStop");
	}

	private IEnumerator AppStop()
	{
		GameController.me.UpTouchStack();
		// Returns to the list panel and refreshes its rows before shrinking, so the next open
		// starts on the list; it runs its own coroutine with its own touch-stack pair.
		DetailToList();
		iTween.ScaleTo(base.gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(base.gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
		UnderBarControl.me.HideBar();
		yield return new WaitForSeconds(0.3f);
		// Interaction is turned off only after the 0.3 second wait so the fade can finish.
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
		GameController.me.DownTouchStack();
	}

	public void DetailToList()
	{
		StartCoroutine("DetailToListIE");
	}

	private IEnumerator DetailToListIE()
	{
		GameController.me.UpTouchStack();
		ListUp();
		// x 0 is the list position; ListToDetailIE slides to -151 to bring the detail panel into
		// view.
		iTween.MoveTo(base.gameObject, iTween.Hash("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		yield return new WaitForSeconds(0.3f);
		// The detail panel is hidden after the slide, and ListToDetailIE fades it back in from
		// here.
		DetailCV.alpha = 0f;
		liveScreen = LiveScreen.ToDoList;
		UnderBarControl.me.UpdateBarState();
		GameController.me.DownTouchStack();
	}

	private IEnumerator ListToDetailIE()
	{
		GameController.me.UpTouchStack();
		// Moving to -151 shifts the app left so the detail panel beside the list comes into view.
		iTween.MoveTo(base.gameObject, iTween.Hash("x", -151f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(base.gameObject, iTween.Hash("from", DetailCV.alpha, "to", 1f, "time", 0.2f, "onupdate", "DetailGroupAlpha"));
		yield return new WaitForSeconds(0.3f);
		liveScreen = LiveScreen.ToDoDetail;
		UnderBarControl.me.UpdateBarState();
		GameController.me.DownTouchStack();
	}

	public void ListToDetail()
	{
		StartCoroutine("ListToDetailIE");
	}

	/// <summary>
	/// Callback named in the iTween onupdate hashes; renaming it breaks the fades silently.
	/// </summary>
	private void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	private void DetailGroupAlpha(float alpha)
	{
		DetailCV.alpha = alpha;
	}

	/// <summary>
	/// Rebuilds the list with one row per distinct Title: existing rows are reused, missing ones
	/// instantiated and surplus ones destroyed. For tasks A, A, B with one A achieved and four old
	/// rows, row 0 gets A with 2 tasks and 1 achieved, row 1 gets B with 1 task, and rows 3 then 2
	/// are destroyed.
	/// </summary>
	public void ListUp()
	{
		// Resets the tutorial text to its first page with the localized font each time the list is
		// rebuilt.
		TutorialText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		TutorialText.text = ScriptLocalization.Get("LB_TODO_TUTORIAL1");
		int rowIndex = 0;
		IEnumerable<IGrouping<string, ToDo>> titleGroups = from x in TodoList
			group x by x.Title;
		foreach (IGrouping<string, ToDo> titleGroup in titleGroups)
		{
			if (madeList.Count > rowIndex)
			{
				int taskCount = 0;
				int achievedCount = 0;
				foreach (ToDo todo in titleGroup)
				{
					taskCount++;
					if (todo.IsAchieved)
					{
						achievedCount++;
					}
				}
				ToDoListButton listButton = madeList[rowIndex].GetComponent<ToDoListButton>();
				listButton.ButtonIndex = rowIndex;
				listButton.ComponentNum = taskCount;
				listButton.AchievedNum = achievedCount;
				listButton.Name = titleGroup.First().Title;
				madeList[rowIndex].SendMessage("ToDoApply");
			}
			else
			{
				GameObject row = UnityEngine.Object.Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				int taskCount = 0;
				int achievedCount = 0;
				foreach (ToDo todo in titleGroup)
				{
					taskCount++;
					if (todo.IsAchieved)
					{
						achievedCount++;
					}
				}
				ToDoListButton listButton = row.GetComponent<ToDoListButton>();
				listButton.ButtonIndex = rowIndex;
				listButton.ComponentNum = taskCount;
				listButton.AchievedNum = achievedCount;
				listButton.Name = titleGroup.First().Title;
				row.SendMessage("ToDoApply");
			}
			rowIndex++;
		}
		// No surplus rows: nothing to remove.
		if (madeList.Count <= rowIndex)
		{
			return;
		}
		// Walks backwards so RemoveAt never shifts an entry not yet visited; the loop stops at
		// index rowIndex, the first unused row.
		for (int i = madeList.Count - 1; i > rowIndex - 1; i--)
		{
			UnityEngine.Object.Destroy(madeList[i]);
			madeList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Destroys every list row and empties madeList, so the next ListUp instantiates fresh rows;
	/// the detail rows in madeDetailList are left as they are.
	/// </summary>
	public void ResetAllPrepabs()
	{
		for (int i = 0; i < madeList.Count; i++)
		{
			UnityEngine.Object.Destroy(madeList[i]);
		}
		madeList.Clear();
	}

	/// <summary>
	/// Fills the detail panel for one title: sets the title font and size by language, then reuses,
	/// adds or trims detail rows just as ListUp does. A language not listed keeps whatever font and
	/// size the title had before.
	/// </summary>
	public void DetailListUp(string mTitle)
	{
		ToDoTitle = mTitle;
		int rowIndex = 0;
		if (LocalizationManager.CurrentLanguage == "English" || LocalizationManager.CurrentLanguage == "Italian")
		{
			TitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT_PIXEL"));
			TitleText.fontSize = 8f;
		}
		else if (LocalizationManager.CurrentLanguage == "Korean" || LocalizationManager.CurrentLanguage == "Japanese" || LocalizationManager.CurrentLanguage == "Chinese")
		{
			TitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
			TitleText.fontSize = 6f;
		}
		else if (LocalizationManager.CurrentLanguage == "Spanish" || LocalizationManager.CurrentLanguage == "Turkish" || LocalizationManager.CurrentLanguage == "Polish" || LocalizationManager.CurrentLanguage == "Russian" || LocalizationManager.CurrentLanguage == "German" || LocalizationManager.CurrentLanguage == "French" || LocalizationManager.CurrentLanguage == "Portuguese")
		{
			TitleText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
			TitleText.fontSize = 5f;
		}
		TitleText.text = mTitle;
		// The same exact-title group that ListUp shows and counts.
		List<ToDo> titleTasks = TodoList.FindAll((ToDo x) => x.Title == mTitle);
		for (int i = 0; i < titleTasks.Count; i++)
		{
			if (madeDetailList.Count > rowIndex)
			{
				madeDetailList[rowIndex].GetComponent<ToDoDetailButton>().ButtonIndex = rowIndex;
				madeDetailList[rowIndex].SendMessage("ToDoDetailApply", titleTasks[i]);
			}
			else
			{
				GameObject row = UnityEngine.Object.Instantiate(DetailPrefab);
				madeDetailList.Add(row);
				row.transform.SetParent(ParentForDetail);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.GetComponent<ToDoDetailButton>().ButtonIndex = rowIndex;
				row.SendMessage("ToDoDetailApply", titleTasks[i]);
			}
			rowIndex++;
		}
		if (madeDetailList.Count <= rowIndex)
		{
			return;
		}
		for (int i = madeDetailList.Count - 1; i > rowIndex - 1; i--)
		{
			UnityEngine.Object.Destroy(madeDetailList[i]);
			madeDetailList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Shows tutorial page 0 to 3; only page 3 enables the Go button, so it can be pressed only on
	/// the last page, and any other page number changes nothing.
	/// </summary>
	public void ChangeText(int page)
	{
		switch (page)
		{
		case 0:
			TutorialText.text = ScriptLocalization.Get("LB_TODO_TUTORIAL1");
			GoButton.interactable = false;
			break;
		case 1:
			TutorialText.text = ScriptLocalization.Get("LB_TODO_TUTORIAL2");
			GoButton.interactable = false;
			break;
		case 2:
			TutorialText.text = ScriptLocalization.Get("LB_TODO_TUTORIAL3");
			GoButton.interactable = false;
			break;
		case 3:
			TutorialText.text = ScriptLocalization.Get("LB_TODO_TUTORIAL4");
			GoButton.interactable = true;
			break;
		}
	}

	/// <summary>
	/// Ignored while touch is unavailable, so a tap during a transition cannot start a second fade.
	/// </summary>
	public void GoButtonPressed()
	{
		if (GameController.me.IsTouchAvailable)
		{
			StartCoroutine(DisappearTutorial());
		}
	}

	private IEnumerator DisappearTutorial()
	{
		GameController.me.UpTouchStack();
		// The first dismissal starts a one-time event; the flag is set to 1 before the coroutine
		// starts so it is never started twice.
		if (PlayerPrefsControl.me.GetVars("TutorialAfterToDoInstall") == 0)
		{
			PlayerPrefsControl.me.SetVars("TutorialAfterToDoInstall", 1);
			StartCoroutine(EventController_LB.me.TutorialAfterToDoInstall());
		}
		iTween.ValueTo(base.gameObject, iTween.Hash("from", TutorialCV.alpha, "to", 0f, "time", 0.3f, "onupdate", "TutorialAlpha"));
		yield return new WaitForSeconds(0.3f);
		// Marked over only after the fade, and AppStart skips the overlay from then on.
		PlayerPrefsControl.me.SetVars("ToDoTutorialOver", 2);
		TutorialCV.blocksRaycasts = false;
		TutorialCV.interactable = false;
		UnderBarControl.me.ShowBar();
		GameController.me.DownTouchStack();
	}

	/// <summary>
	/// Reopens the tutorial from page 0 whatever the stored tutorial flag says.
	/// </summary>
	public void InfoButtonPressed()
	{
		if (GameController.me.IsTouchAvailable)
		{
			StartCoroutine(AppearTutorial());
		}
	}

	private IEnumerator AppearTutorial()
	{
		GameController.me.UpTouchStack();
		TutorialScrollRect.SetPage(0);
		ChangeText(0);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", TutorialCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "TutorialAlpha"));
		yield return new WaitForSeconds(0.3f);
		TutorialCV.blocksRaycasts = true;
		TutorialCV.interactable = true;
		// The bar is hidden while the overlay covers the app; DisappearTutorial shows it again.
		UnderBarControl.me.HideBar();
		GameController.me.DownTouchStack();
	}

	private void TutorialAlpha(float alpha)
	{
		TutorialCV.alpha = alpha;
	}

	/// <summary>
	/// Adds a task, resorts, and then chooses a refresh or a notification. With the app on screen:
	/// the list view gets ListUp; a detail view of the same title is refilled with a sound; a
	/// detail view of another title gets a notification. Off screen, a notification is posted only
	/// when the app is installed (flag 1) and its tutorial is over (flag 2). isDetail makes the
	/// notification show the content instead of the title.
	/// </summary>
	public void ToDoReceive(string mTitle, string mContent, int mNum, bool mAchieve, bool isDetail = false)
	{
		TodoList.Add(new ToDo(mTitle, mContent, mNum, mAchieve));
		TodoList.Sort();
		MainAppsControl.me.AddNewMessage(0, 3);
		if (GameController.me.liveScreen == GameController.LiveScreen.TODO)
		{
			if (liveScreen == LiveScreen.ToDoList)
			{
				ListUp();
			}
			else if (ToDoTitle == mTitle)
			{
				DetailListUp(mTitle);
				PlaySFX();
			}
			else
			{
				NotificationController.me.ToDoInput((!isDetail) ? mTitle : mContent, 0);
			}
		}
		else if (PlayerPrefsControl.me.GetVars("ToDoInstalled") == 1 && PlayerPrefsControl.me.GetVars("ToDoTutorialOver") == 2)
		{
			NotificationController.me.ToDoInput((!isDetail) ? mTitle : mContent, 0);
		}
	}

	public void ToDoAchieve(int mIndex)
	{
		// Stays empty if no unachieved task has mIndex; nothing then changes except the badge call
		// after the loop.
		string noticeText = string.Empty;
		foreach (ToDo todo in TodoList)
		{
			// Only the first unachieved task with this index is marked; a second task sharing the
			// index needs another call.
			if (todo.ToDoIndex == mIndex && !todo.IsAchieved)
			{
				todo.IsAchieved = true;
				// An empty Content falls back to the Title, so the notification never shows a
				// blank line.
				if (todo.Content == string.Empty)
				{
					noticeText = todo.Title;
				}
				else
				{
					noticeText = todo.Content;
				}
				// The break below ends the loop right after Sort reorders the list being
				// enumerated.
				TodoList.Sort();
				if (PlayerPrefsControl.me.GetVars("ToDoInstalled") == 1 && PlayerPrefsControl.me.GetVars("ToDoTutorialOver") == 2)
				{
					NotificationController.me.ToDoInput(noticeText, 1);
				}
				// Runs after the flag change so the group checks see this task as achieved.
				EVENT_CALLER();
				break;
			}
		}
		MainAppsControl.me.AddNewMessage(0, 3);
	}

	/// <summary>
	/// Each block checks a story flag set to 1 meaning "waiting". When every task index in that
	/// block's set is achieved, the flag becomes 2, and any follow-up event is guarded by its own
	/// once-only flag. A counter starts at the set size and drops for each unachieved match; for
	/// example, achievedCount == 1 means two of tasks 6, 61 and 62 are still open.
	/// </summary>
	private void EVENT_CALLER()
	{
		if (PlayerPrefsControl.me.GetVars("ProfileOfDickie") == 1)
		{
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if ((todo.ToDoIndex == 1 && !todo.IsAchieved) || (todo.ToDoIndex == 2 && !todo.IsAchieved))
				{
					allAchieved = false;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("ProfileOfDickie", 2);
				if (PlayerPrefsControl.me.GetVars("TutorialAfterToDoInstall2") == 0)
				{
					PlayerPrefsControl.me.SetVars("TutorialAfterToDoInstall2", 1);
					StartCoroutine(EventController_LB.me.TutorialAfterToDoInstall2());
					TopBarControl.me.X_CountFunc(true);
				}
			}
		}
		if (PlayerPrefsControl.me.GetVars("ProfileOfDickie2") == 1)
		{
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if ((todo.ToDoIndex == 3 && !todo.IsAchieved) || (todo.ToDoIndex == 4 && !todo.IsAchieved) || (todo.ToDoIndex == 5 && !todo.IsAchieved))
				{
					allAchieved = false;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("ProfileOfDickie2", 2);
				if (PlayerPrefsControl.me.GetVars("TutorialAfterToDoInstall3") == 0)
				{
					PlayerPrefsControl.me.SetVars("TutorialAfterToDoInstall3", 1);
					StartCoroutine(EventController_LB.me.TutorialAfterToDoInstall3());
					TopBarControl.me.X_CountFunc(true);
				}
			}
		}
		if (PlayerPrefsControl.me.GetVars("ProfileOfDickie3") == 1)
		{
			int achievedCount = 3;
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if ((todo.ToDoIndex == 6 && !todo.IsAchieved) || (todo.ToDoIndex == 61 && !todo.IsAchieved) || (todo.ToDoIndex == 62 && !todo.IsAchieved))
				{
					allAchieved = false;
					achievedCount--;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("ProfileOfDickie3", 2);
				if (PlayerPrefsControl.me.GetVars("SecondCallFromMan") == 0)
				{
					// The save entry is added and the list resorted newest first before the call
					// event starts.
					SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfMan, EventController_LB.me.numberOfMan, ScriptLocalization.Get("LB_SAVE_BINCOMING"), 1));
					SavePointControl.me.SaveList.Sort();
					PlayerPrefsControl.me.SetVars("SecondCallFromMan", 1);
					StartCoroutine(EventController_LB.me.SecondCallFromManIE());
					TopBarControl.me.X_CountFunc(true);
				}
			}
			else if (achievedCount == 1 && PlayerPrefsControl.me.GetVars("MargeFirstCall") == 0)
			{
				SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfMarge, EventController_LB.me.numberOfMarge, ScriptLocalization.Get("LB_SAVE_BINCOMING"), 1));
				SavePointControl.me.SaveList.Sort();
				PlayerPrefsControl.me.SetVars("MargeFirstCall", 1);
				StartCoroutine(EventController_LB.me.CallFromMarge());
			}
		}
		if (PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
		{
			// Nine indices, 7 to 15; achievedCount == 2 means seven are still open.
			int achievedCount = 9;
			bool allAchieved = true;
			bool task12Achieved = false;
			foreach (ToDo todo in TodoList)
			{
				if ((todo.ToDoIndex == 7 && !todo.IsAchieved) || (todo.ToDoIndex == 8 && !todo.IsAchieved) || (todo.ToDoIndex == 9 && !todo.IsAchieved) || (todo.ToDoIndex == 10 && !todo.IsAchieved) || (todo.ToDoIndex == 11 && !todo.IsAchieved) || (todo.ToDoIndex == 12 && !todo.IsAchieved) || (todo.ToDoIndex == 13 && !todo.IsAchieved) || (todo.ToDoIndex == 14 && !todo.IsAchieved) || (todo.ToDoIndex == 15 && !todo.IsAchieved))
				{
					allAchieved = false;
					achievedCount--;
				}
				if (todo.ToDoIndex == 12 && todo.IsAchieved)
				{
					task12Achieved = true;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("TerrorEvidence", 2);
			}
			else if (achievedCount == 2 && GameModeControl.me.gameMode == GameModeControl.GameMode.FEST)
			{
				StartCoroutine(EventController_LB.me.PartitionInitForFestival());
			}
			// Checked apart from allAchieved, so it can fire while other tasks in 7 to 15 are
			// open; this block does not change SMSForGathering itself.
			if (task12Achieved && PlayerPrefsControl.me.GetVars("SMSForGathering") == 0)
			{
				StartCoroutine(EventController_LB.me.SMSForGathering());
			}
		}
		if (PlayerPrefsControl.me.GetVars("WhatIsPrivatePicPass") == 1)
		{
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if (todo.ToDoIndex == 16 && !todo.IsAchieved)
				{
					allAchieved = false;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("WhatIsPrivatePicPass", 2);
			}
		}
		if (PlayerPrefsControl.me.GetVars("WhatIsGathering") == 1)
		{
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if ((todo.ToDoIndex == 17 && !todo.IsAchieved) || (todo.ToDoIndex == 18 && !todo.IsAchieved) || (todo.ToDoIndex == 19 && !todo.IsAchieved))
				{
					allAchieved = false;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("WhatIsGathering", 2);
				if (PlayerPrefsControl.me.GetVars("GatheringCallFromMan") == 0)
				{
					SavePointControl.me.SaveList.Add(new TimeLine(EventController_LB.me.nameOfMan, EventController_LB.me.numberOfMan, ScriptLocalization.Get("LB_SAVE_BINCOMING"), 1));
					SavePointControl.me.SaveList.Sort();
					PlayerPrefsControl.me.SetVars("GatheringCallFromMan", 1);
					StartCoroutine(EventController_LB.me.CallFromManForGatheringFound());
				}
			}
		}
		if (PlayerPrefsControl.me.GetVars("WhatIsNumber") == 1)
		{
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if (todo.ToDoIndex == 21 && !todo.IsAchieved)
				{
					allAchieved = false;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("WhatIsNumber", 2);
			}
		}
		if (PlayerPrefsControl.me.GetVars("FBLogin") == 1)
		{
			bool allAchieved = true;
			foreach (ToDo todo in TodoList)
			{
				if ((todo.ToDoIndex == 22 && !todo.IsAchieved) || (todo.ToDoIndex == 23 && !todo.IsAchieved))
				{
					allAchieved = false;
				}
			}
			if (allAchieved)
			{
				PlayerPrefsControl.me.SetVars("FBLogin", 2);
				if (PlayerPrefsControl.me.GetVars("TwitterNoti") == 0)
				{
					StartCoroutine(StoreAppControl.me.AddTwitter());
				}
			}
		}
		// This block ends the method with an early return, so a new check placed after it would be
		// skipped whenever this flag is not 1.
		if (PlayerPrefsControl.me.GetVars("TwitterLogin") != 1)
		{
			return;
		}
		bool allTwitterTasksAchieved = true;
		foreach (ToDo todo in TodoList)
		{
			if ((todo.ToDoIndex == 25 && !todo.IsAchieved) || (todo.ToDoIndex == 26 && !todo.IsAchieved))
			{
				allTwitterTasksAchieved = false;
			}
		}
		if (allTwitterTasksAchieved)
		{
			PlayerPrefsControl.me.SetVars("TwitterLogin", 2);
			if (PlayerPrefsControl.me.GetVars("SMSAfterTwitter") == 0)
			{
				PlayerPrefsControl.me.SetVars("SMSAfterTwitter", 1);
				StartCoroutine(EventController_LB.me.SMSAfterTwitterLogin());
			}
		}
	}

	private void PlaySFX()
	{
		// Plays only when the SFX setting is 1, at half volume.
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			source.PlayOneShot(source.clip, 0.5f);
		}
	}
}
