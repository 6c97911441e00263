using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The home screen: unread badges on the phone (1), message (2), to-do (3) and store (4) icons, the
/// icons of the apps installed from the store, and the background shown once every ending is seen.
/// </summary>
public class MainAppsControl : MonoBehaviour
{
	public static MainAppsControl me;

	// A badge is an image with a number on it; a count of 0 hides both.
	public Image PhoneNotiImage;
	public TextMeshProUGUI PhoneNotiText;
	public Image MessageNotiImage;
	public TextMeshProUGUI MessageNotiText;
	public Image ToDoNotiImage;
	public TextMeshProUGUI ToDoNotiText;
	public Image StoreNotiImage;
	public TextMeshProUGUI StoreNotiText;

	// Icons of the apps installed from the store, shown while their ...Installed variable is 1.
	public GameObject ToDoApp;
	public GameObject FacebookApp;
	public GameObject LawApp;
	public GameObject TwitterApp;

	/// <summary>
	/// Enabled when every ending (Zero to Tenth) is seen. PhoneAppControl lets the developer call
	/// through only while it is.
	/// </summary>
	public Image EndAllBackImage;

	static readonly string[] EndingKeys = { "Zero", "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "Tenth" };

	private int storeNum;

	void Awake()
	{
		me = this;
	}

	void Start()
	{
		ResetApps();
	}

	/// <summary>
	/// Sets the badge of app 1 phone, 2 message, 3 to-do or 4 store to num. The to-do badge
	/// ignores num and counts the open tasks itself, because its callers always pass 0.
	/// </summary>
	public void AddNewMessage(int num, int app)
	{
		switch (app)
		{
		case 1:
			SetBadge(PhoneNotiImage, PhoneNotiText, num);
			break;
		case 2:
			SetBadge(MessageNotiImage, MessageNotiText, num);
			break;
		case 3:
			SetBadge(ToDoNotiImage, ToDoNotiText, OpenToDoNum());
			break;
		case 4:
			storeNum = num;
			SetBadge(StoreNotiImage, StoreNotiText, num);
			break;
		}
	}

	/// <summary>
	/// Re-applies icons, badges and the background from the current state, after an ending or a
	/// loaded save point has replaced the variables.
	/// </summary>
	public void ResetApps()
	{
		ApplyApp(ToDoApp, "ToDo");
		ApplyApp(FacebookApp, "Facebook");
		ApplyApp(LawApp, "Law");
		ApplyApp(TwitterApp, "Twitter");

		// Unread calls and texts are the ones still waiting on the timeline. Its lists are made in
		// TimeLineControl.Start, so they may not exist yet when this runs from Start.
		AddNewMessage(TimeLineControl.me.CList != null ? TimeLineControl.me.CList.Count : 0, 1);
		AddNewMessage(TimeLineControl.me.MList != null ? TimeLineControl.me.MList.Count : 0, 2);
		AddNewMessage(0, 3);
		// The store badge stays only while the store still has an app to install.
		AddNewMessage(StoreAppControl.me.HasAppToInstall() ? storeNum : 0, 4);

		bool allEndings = true;
		foreach (string key in EndingKeys)
		{
			if (PlayerPrefs.GetInt(key, 0) == 0)
			{
				allEndings = false;
			}
		}
		EndAllBackImage.enabled = allEndings;
	}

	void ApplyApp(GameObject icon, string app)
	{
		bool installed = PlayerPrefsControl.me.GetVars(app + "Installed") == 1;
		icon.SetActive(installed);
	}

	/// <summary>
	/// The to-do badge shows only while the to-do app is installed.
	/// </summary>
	int OpenToDoNum()
	{
		if (PlayerPrefsControl.me.GetVars("ToDoInstalled") != 1)
		{
			return 0;
		}
		int openCount = 0;
		foreach (ToDo todo in ToDoAppControl.me.TodoList)
		{
			if (!todo.IsAchieved)
			{
				openCount++;
			}
		}
		return openCount;
	}

	void SetBadge(Image image, TextMeshProUGUI text, int num)
	{
		image.enabled = num > 0;
		text.text = num > 0 ? num.ToString() : string.Empty;
	}
}
