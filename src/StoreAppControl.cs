using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using I2.Loc;

/// <summary>
/// The app store. It has a row per installable app: 1 to-do, 2 Facebook, 3 law, 4 Twitter. An
/// install sets the app's ...Installed variable to 1 and its ...Index to the next free home slot
/// (InstalledApps), and the home screen shows its icon.
/// </summary>
public class StoreAppControl : MonoBehaviour
{
	public static StoreAppControl me;

	public CanvasGroup AppCV;

	// One row per app; a row is shown only while its app is listed.
	public GameObject ToDoRow;
	public GameObject FacebookRow;
	public GameObject LawRow;
	public GameObject TwitterRow;

	// Install buttons; their text reads installed or install.
	public Button ToDoButton;
	public Button FacebookButton;
	public Button LawButton;
	public Button TwitterButton;
	public TextMeshProUGUI ToDoButtonText;
	public TextMeshProUGUI FacebookButtonText;
	public TextMeshProUGUI LawButtonText;
	public TextMeshProUGUI TwitterButtonText;

	static readonly string[] AppNames = { "ToDo", "Facebook", "Law", "Twitter" };

	// Game time at which the store was last opened, for the refresh within 10 seconds.
	private float openedTime;

	void Awake()
	{
		me = this;
	}

	void Start()
	{
		// Starts at 0.7 so the open tween grows it to 1; closing shrinks it back to 0.7.
		gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		ToDoButtonText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		FacebookButtonText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		LawButtonText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		TwitterButtonText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
	}

	public void AppStart()
	{
		StartCoroutine("AppStartIE");
	}

	IEnumerator AppStartIE()
	{
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;

		ListUp();
		openedTime = Time.time;
		// Opening the store clears its badge and an app notice still on the bar.
		MainAppsControl.me.AddNewMessage(0, 4);
		if (NotificationController.me.Emerged == true && NotificationController.me.Text0ToDo1 == 2)
		{
			NotificationController.me.HideBarFromOtherApp();
		}

		iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
		yield return new WaitForSeconds(0.3f);
		GameController.me.liveScreen = GameController.LiveScreen.STORE;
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
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
		UnderBarControl.me.HideBar();
		yield return new WaitForSeconds(0.3f);
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
		GameController.me.DownTouchStack();
	}

	void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	/// <summary>
	/// To-do and Facebook are always listed. Law comes with its store notice, after the second call
	/// on a run after ending 4 (EventController_LB.SecondCallFromManIE); on a first run the same
	/// evidence arrives by that call, and SMSAfterLawDown must not add it twice. Twitter comes with
	/// AddTwitter. An installed app stays listed.
	/// </summary>
	public bool IsListed(int app)
	{
		if (IsInstalled(app))
		{
			return true;
		}
		switch (app)
		{
		case 1:
		case 2:
			return true;
		case 3:
			return PlayerPrefs.GetInt("Fourth", 0) == 1 && PlayerPrefsControl.me.GetVars("SecondCallFromMan") == 4;
		case 4:
			return PlayerPrefsControl.me.GetVars("TwitterNoti") == 1;
		}
		return false;
	}

	public bool IsInstalled(int app)
	{
		return app >= 1 && app <= AppNames.Length && PlayerPrefsControl.me.GetVars(AppNames[app - 1] + "Installed") == 1;
	}

	/// <summary>
	/// True while a listed app is not installed yet; the home screen keeps the store badge only
	/// then.
	/// </summary>
	public bool HasAppToInstall()
	{
		for (int app = 1; app <= AppNames.Length; app++)
		{
			if (IsListed(app) && !IsInstalled(app))
			{
				return true;
			}
		}
		return false;
	}

	public void ListUp()
	{
		ApplyRow(1, ToDoRow, ToDoButton, ToDoButtonText);
		ApplyRow(2, FacebookRow, FacebookButton, FacebookButtonText);
		ApplyRow(3, LawRow, LawButton, LawButtonText);
		ApplyRow(4, TwitterRow, TwitterButton, TwitterButtonText);
	}

	void ApplyRow(int app, GameObject row, Button button, TextMeshProUGUI text)
	{
		row.SetActive(IsListed(app));
		bool installed = IsInstalled(app);
		button.interactable = !installed;
		text.text = installed ? ScriptLocalization.Get("LB_STORE_DONE") : ScriptLocalization.Get("LB_STORE_INSTALL");
	}

	/// <summary>
	/// Install button of row app (1 to-do, 2 Facebook, 3 law, 4 Twitter).
	/// </summary>
	public void InstallButtonClicked(int app)
	{
		if (!GameController.me.IsTouchAvailable || !IsListed(app) || IsInstalled(app))
		{
			return;
		}
		string appName = AppNames[app - 1];
		int slot = PlayerPrefsControl.me.GetVars("InstalledApps");
		PlayerPrefsControl.me.SetVars(appName + "Installed", 1);
		PlayerPrefsControl.me.SetVars(appName + "Index", slot);
		PlayerPrefsControl.me.SetVars("InstalledApps", slot + 1);
		ListUp();
		MainAppsControl.me.ResetApps();
	}

	/// <summary>
	/// Refreshes the list. Pressed within 10 seconds of opening the store, it brings the man's
	/// early call, once (PlayerPrefsControl var FastManCall).
	/// </summary>
	public void RefreshButtonClicked()
	{
		if (!GameController.me.IsTouchAvailable)
		{
			return;
		}
		ListUp();
		if (Time.time - openedTime <= 10f && PlayerPrefsControl.me.GetVars("FastManCall") == 0)
		{
			// FastManCall sets the var to 1 before its first wait, so it starts only once.
			StartCoroutine(EventController_LB.me.FastManCall());
		}
	}

	/// <summary>
	/// Puts Twitter in the store once the Facebook tasks are done (started by ToDoAppControl).
	/// </summary>
	public IEnumerator AddTwitter()
	{
		// Set before the wait, so a second start in the meantime sees it and does not run.
		PlayerPrefsControl.me.SetVars("TwitterNoti", 1);
		yield return new WaitForSeconds(1f);
		NotificationController.me.AppInput(0);
		if (GameController.me.liveScreen == GameController.LiveScreen.STORE)
		{
			ListUp();
		}
		else
		{
			MainAppsControl.me.AddNewMessage(1, 4);
		}
	}
}
