/*
 * Runs the scripted story of the in-game phone. At startup it fills the phone apps with past
 * contacts, messages, calls, pictures and laws. Timed coroutines then send messages, place
 * incoming calls, play call dialogues and show the endings. Most event coroutines share one gate,
 * HaveToWait: each yields until it is false, gives up if GameController.me.DeathNum changed during
 * that wait, sets it true for its own sequence and clears it when done, so one sequence runs at a
 * time. Progress is kept in PlayerPrefsControl variables that step from 0 through 1 to 2, or to 3
 * and 4 for calls, and Update and the events read these to decide what happens next. Endings take
 * the gate and keep it, switch to the ending screen, and record the ending in PlayerPrefs before a
 * cloud save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; //사용자 지정 list 쓰려면 사용해야함.

/// <summary>
/// Holds the story's contact names, numbers and picture sprites, plus the little runtime state the
/// event coroutines share. Everything that must outlive a reload is stored through
/// PlayerPrefsControl or PlayerPrefs, so the plain int and bool fields here start again at their
/// initial values whenever the component is recreated. Public coroutines are run with
/// StartCoroutine on this component, and several of them hand over to private ones such as
/// SMSFromMarge, Ending0, Ending1 and the follow-up coroutines.
/// </summary>
public class EventController_LB : MonoBehaviour {
	/// <summary>
	/// Singleton handle assigned in Awake; if more than one instance wakes, the last one wins.
	/// Methods here also reach their own fields through it, as TooManyXInTerrorRandom and Update
	/// do.
	/// </summary>
	public static EventController_LB me;

	/// <summary>
	/// Display names paired with the numberOf fields below whenever a contact, history entry, call
	/// or text is created. Awake fills most of them from localized text.
	/// </summary>
	public string nameOfFreddie;
	public string nameOfMarge;
	public string nameOfMeredith;
	public string nameOfMother;
	public string nameOfFather;
	public string nameOfHarajuku;
	public string nameOfMan;
	public string nameOfTeacher;
	public string nameOfReporter;
	public string nameOfTwitter;
	/// <summary>
	/// Phone number strings for the same contacts, set to fixed values in Awake and not changed
	/// afterwards. ShowTyping receives only one of these number strings, with no name.
	/// </summary>
	public string numberOfFreddie;
	public string numberOfMarge;
	public string numberOfMeredith;
	public string numberOfMother;
	public string numberOfFather;
	public string numberOfHarajuku;
	public string numberOfMan;
	public string numberOfTeacher;
	public string numberOfReporter;
	public string numberOfTwitter;
	/// <summary>
	/// Player identity strings set in Awake; no method in this class reads them after that.
	/// </summary>
	public string nameOfMe;
	public string emailOfMe;
	public string IDOfMe;

	/// <summary>
	/// Sprites assigned in the Unity inspector. BeforeEvent attaches Pic1 to Pic5 to the normal
	/// picture list and Pic6Secret to the secret list, so they must be set before BeforeEvent runs.
	/// </summary>
	public Sprite Pic1;
	public Sprite Pic2;
	public Sprite Pic3;
	public Sprite Pic4;
	public Sprite Pic5;
	public Sprite Pic6Secret;

	/// <summary>
	/// Shared gate for the scripted sequences. A coroutine that finds it true keeps yielding one
	/// frame at a time until the running sequence sets it back to false. The ending coroutines set
	/// it and do not clear it. Ending2, Ending3 and Ending4 clear it only to hand it straight to
	/// the coroutine they start next.
	/// </summary>
	public bool HaveToWait = false;
	/// <summary>
	/// Counts calls to TooManyXInTerrorRandom. It holds 1 to 5 between resets and goes back to 0 on
	/// the sixth call.
	/// </summary>
	int x_Count_For_Terror = 0;
	/// <summary>
	/// Alternates between 0 and 1 on each TwitterResetSMS run to choose between its two replies.
	/// </summary>
	int call0Ball1 = 0;
	/// <summary>
	/// PartitionInit polls this each frame and continues once it turns true. This class never sets
	/// it, either to true or back to false.
	/// </summary>
	public bool KnockInputEnded = false;
	/// <summary>
	/// Pill choice read by PartitionInit and PartitionInitForFestival: 0 means no choice yet, and 1
	/// and 2 select their two branches. Nothing in this class writes it, so a wait on 0 ends at
	/// once if an earlier choice is still stored.
	/// </summary>
	public int None0Red1Blue2 = 0;

	/// <summary>
	/// Pause in seconds between the steps of a message sequence; Update reassigns it every frame.
	/// Example: a three-text sequence with two pauses of 3 s sends its last text 6 s after the
	/// first.
	/// </summary>
	float averageInterval = 3f;
	/// <summary>
	/// Pause in seconds between paragraphs of an ending text, counted from the moment
	/// EndingControl.me.IsTyping turns false.
	/// </summary>
	float endingInterval  = 5f;

	//**********************
	//Before Event
	//**********************

	void Awake ()
	{
		// Set first, so the singleton exists before anything else here runs. Unity calls Awake
		// before Start on objects loaded together, so other components' Start code can already use
		// EventController_LB.me.
		me = this;

		// Names are read from the localization table once, at wake time. Nothing here reads these
		// keys again, so the fields keep the language that was active when the component woke.
		nameOfFreddie = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_FREDDIE");
		nameOfMarge = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_MARGE");
		nameOfMeredith =  I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_MEREDITH");

		// KillDickey 2 is the value DeathToDickey stores after ending 11, so a save that reached
		// that ending loads alternative names for the player, father and mother. A value of 0,
		// which is the default when the key is missing, or 1 keeps the standard names.
		if (PlayerPrefs.GetInt ("KillDickey", 0) == 2)
		{
			nameOfMe = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_SHINJI");
			nameOfFather = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_FATHER2");
			nameOfMother = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_MOTHER2");
		}
		else
		{
			nameOfMe = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_DICKEY");
			nameOfFather = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_FATHER");
			nameOfMother = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_MOTHER");
		}

		// Four display names get no localized text here, and no later line in this class assigns
		// them.
		nameOfHarajuku = "";
		nameOfMan = "";
		nameOfTeacher = I2.Loc.ScriptLocalization.Get ("LB_NAME_OF_TEACHER");
		nameOfReporter = "";
		nameOfTwitter = "";

		// Number strings are fixed literals and do not depend on the language.
		numberOfFreddie = "8388";
		numberOfMarge = "4521";
		numberOfMeredith = "4444";
		numberOfFather = "1111";
		numberOfMother = "0104";
		numberOfHarajuku = "1818";
		numberOfMan = "4885";
		numberOfTeacher = "0909";
		numberOfReporter = "0987";
		numberOfTwitter = "0000";

		// The ID string starts with a rich-text font tag, in the same style as the literal chat
		// lines elsewhere in this class.
		emailOfMe = "w1n5t0n@mmail.example";
		IDOfMe = "<font=\"Replica6 SDF\">@_m1k3y";
	}

	public void BeforeEvent()
	{
		ContactListControl.me.ContactList.Add (new Contact (nameOfFreddie, numberOfFreddie)); //연락처 one
		ContactListControl.me.ContactList.Add (new Contact (nameOfMarge, numberOfMarge)); //연락처 two
		ContactListControl.me.ContactList.Add (new Contact (nameOfMeredith, numberOfMeredith)); //연락처 three
		ContactListControl.me.ContactList.Add (new Contact (nameOfFather, numberOfFather)); //연락처 four
		ContactListControl.me.ContactList.Add (new Contact (nameOfMother, numberOfMother)); //연락처 five
		ContactListControl.me.ContactList.Add (new Contact (nameOfTeacher, numberOfTeacher)); //연락처 six

		// Arguments go straight into MessageHistory: a contact pair, a timestamp, a numeric field,
		// the localized text and a trailing number. This class never reads these entries back.
		MessageAppControl.me.HistoryList.Add (new MessageHistory (nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,1,10,00), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_0_1"), 0)); //메세지 Marge
		MessageAppControl.me.HistoryList.Add (new MessageHistory (nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,1,12,30), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_0_2"), 0)); //메세지 Marge

		// Call history entries take the same contact pair and a timestamp, followed by a duration
		// string, a flag and a number that CallHistory keeps.
		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,26, 10,26,00), 1, "02:10", true, 0));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,18,30,00), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_1_1"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,18,30,30), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_1_2"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,18,31,00), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_1_3"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,18,31,30), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_1_4"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,18,32,00), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_1_5"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,26,18,32,30), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_1_6"), 0));


		MessageAppControl.me.HistoryList.Add (new MessageHistory (nameOfHarajuku, numberOfHarajuku, new System.DateTime(2014,10,27,10,00,0), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_HARA_1"), 13)); //메세지 harajuku

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfHarajuku, numberOfHarajuku, new System.DateTime(2014,10,27, 10,26,00), 2, "01:15", true, 0));

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMarge, numberOfMarge, new System.DateTime(2014,10,27, 10,55,00), 2, "07:10", true,5));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,10,0), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_1"), 0)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,10,30), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_2"), 0)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,11,0), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_3"), 0)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,11,30), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_4"), 12)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,12,0), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_5"), 0)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,12,30), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_6"), 0)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,13,0), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_7"), 0)); //메세지 Fred
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFreddie, numberOfFreddie, new System.DateTime(2014,10,27,14,13,30), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_2_8"), 0)); //메세지 Fred

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMarge, numberOfMarge, new System.DateTime(2014,10,27, 20,10,00), 1, "04:30", true,5));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,27,20,30,11), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_3_1"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,27,20,31,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_3_2"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMarge, numberOfMarge, new System.DateTime(2014,10,27,20,31,31), 2, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_3_3"), 0));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,10,27,23,30,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_1"), 0));

		// A run of entries for the mother contact, each with duration 00:00 and a false flag,
		// spread over several days and mixed with her texts.
		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,27, 23,53,00), 3, "00:00", false, 3));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,10,27,23,55,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_2"), 0));

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,27, 23,58,00), 3, "00:00", false, 3));
		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,28, 01,02,00), 3, "00:00", false, 3));
		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,28, 03,11,00), 3, "00:00", false, 3));
		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,28, 10,10,00), 3, "00:00", false, 3));
		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,28, 15,30,00), 3, "00:00", false, 3));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfFather, numberOfFather, new System.DateTime(2014,10,28,18,10,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_3"), 0));

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,28, 22,48,00), 3, "00:00", false, 3));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,10,28,22,49,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_4"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,10,29,10,10,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_5"), 0));
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,10,29,10,11,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_6"), 0));

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,10,29, 15,0,0), 3, "00:00", false, 3));

		// This timestamp is later than the father call added below it. Only the Sort at the end
		// decides the displayed order, so entries may be appended out of time order.
		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,10,31,17,30,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_7"), 0));

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfFather, numberOfFather, new System.DateTime(2014,10,30, 17,20,00), 3, "00:00", false, 4));

		PhoneAppControl.me.HistoryList.Add (new CallHistory (nameOfMother, numberOfMother, new System.DateTime(2014,11,2, 23,20,0), 3, "00:00", false, 3));

		MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,11,2,23,30,11), 1, I2.Loc.ScriptLocalization.Get ("LB_BEFORE_TEXT_4_8"), 0));

		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_0"), "", 0, true));

		//////////////////////////////노말픽쳐
		PictureAppControl.me.PicturesList.Add (new Pictures ("IMG_140507.JPG", new System.DateTime (2014, 5, 7, 12, 23, 11), I2.Loc.ScriptLocalization.Get ("LB_PIC_TITLE_1"), I2.Loc.ScriptLocalization.Get ("LB_PIC_LOC_1"), I2.Loc.ScriptLocalization.Get ("LB_PIC_WITH_1"), Pic1, 61));
		PictureAppControl.me.PicturesList.Add (new Pictures ("IMG_141118.JPG", new System.DateTime (2014, 9, 5, 10, 23, 11), I2.Loc.ScriptLocalization.Get ("LB_PIC_TITLE_2"), I2.Loc.ScriptLocalization.Get ("LB_PIC_LOC_2"), I2.Loc.ScriptLocalization.Get ("LB_PIC_WITH_2"), Pic2, 62));
		PictureAppControl.me.PicturesList.Add (new Pictures ("IMG_141004.JPG", new System.DateTime (2014, 10, 4, 19, 23, 11), I2.Loc.ScriptLocalization.Get ("LB_PIC_TITLE_3"), I2.Loc.ScriptLocalization.Get ("LB_PIC_LOC_3"), I2.Loc.ScriptLocalization.Get ("LB_PIC_WITH_3"), Pic3, 7));
		PictureAppControl.me.PicturesList.Add (new Pictures ("IMG_141018.JPG", new System.DateTime (2014, 10, 18, 10, 23, 11), I2.Loc.ScriptLocalization.Get ("LB_PIC_TITLE_4"), I2.Loc.ScriptLocalization.Get ("LB_PIC_LOC_4"), I2.Loc.ScriptLocalization.Get ("LB_PIC_WITH_4"), Pic4, 0));
		PictureAppControl.me.PicturesList.Add (new Pictures ("IMG_141026.JPG", new System.DateTime (2014, 10, 26, 10, 23, 11), I2.Loc.ScriptLocalization.Get ("LB_PIC_TITLE_5"), I2.Loc.ScriptLocalization.Get ("LB_PIC_LOC_5"), I2.Loc.ScriptLocalization.Get ("LB_PIC_WITH_5"), Pic5, 8));
		/////////////////////////////시크릿픽쳐
		PictureAppControl.me.SecretPicturesList.Add (new SecretPictures ("IMG_1400903.JPG", new System.DateTime (2014, 9, 3, 10, 23, 11), I2.Loc.ScriptLocalization.Get ("LB_PIC_TITLE_6"), I2.Loc.ScriptLocalization.Get ("LB_PIC_LOC_6"), I2.Loc.ScriptLocalization.Get ("LB_PIC_WITH_6"), Pic6Secret, 0));

		// The laws keep the order in which they are added, because LawsList is not sorted at the
		// end. Their last constructor argument runs from 0 to 9 here, and the conditional entry
		// below uses 10.
		LawPadControl.me.LawsList.Add (new Laws ("#15 @1", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_0"), 0));
		LawPadControl.me.LawsList.Add (new Laws ("#15 @2", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_1"), 1));
		LawPadControl.me.LawsList.Add (new Laws ("#15 @4", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_2"), 2));
		LawPadControl.me.LawsList.Add (new Laws ("#15 @5", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_3"), 3));
		LawPadControl.me.LawsList.Add (new Laws ("#16 @2", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_4"), 4));
		LawPadControl.me.LawsList.Add (new Laws ("#16 @3", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_5"), 5));
		LawPadControl.me.LawsList.Add (new Laws ("#19 @3", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_6"), 6));
		LawPadControl.me.LawsList.Add (new Laws ("#20 @3", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_7"), 7));
		LawPadControl.me.LawsList.Add (new Laws ("#23 @2", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_8"), 8));
		LawPadControl.me.LawsList.Add (new Laws ("#23 @3", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_9"), 9));

		// KillDickey becomes 1 when EndingAll reaches ending 4 while Fourth is already 1. Only
		// then does an extra law with a colour tag appear. At value 2 it is left out again,
		// because the test is for exactly 1.
		if (PlayerPrefs.GetInt ("KillDickey", 0) == 1)
		{
			LawPadControl.me.LawsList.Add (new Laws ("<#f52887ff>#25</color>", I2.Loc.ScriptLocalization.Get ("LB_PATRIOT_10"), 10));
		}

		// Each element type supplies the comparison that Sort uses, so the order shown follows
		// those types. The sorts run once, after every Add above.
		ContactListControl.me.ContactList.Sort ();
		PhoneAppControl.me.HistoryList.Sort ();
		MessageAppControl.me.HistoryList.Sort ();
		PictureAppControl.me.PicturesList.Sort ();
		PictureAppControl.me.SecretPicturesList.Sort ();
		ToDoAppControl.me.TodoList.Sort ();

		//시간순 정렬하기.
	}

	/// <summary>
	/// Plays a scripted call dialogue. It takes the gate without waiting for it, pauses 1 s, opens
	/// the chat popup and plays two lines, then enables hang-up and waits until
	/// GameController.me.IsOnThePhone turns false. Only after the hang-up does it store
	/// DeveloperCall 4 and the PlayerPrefs key Break, and then push a cloud save.
	/// </summary>
	public IEnumerator Developer()
	{
		HaveToWait = true;
		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		// This line is literal text with rich-text tags, not a localization key, so it reads the
		// same in every language.
		chattingContentList.Add (new ChattingContent ("<font=\"Replica6 SDF\">I'm <#f52887ff>Belnero</color>. I love you, and shall always love you as my dearest friend! Thank you very much!", 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_16"), 2));
		// The dialogue coroutine is yielded on, so the hang-up button is enabled only after the
		// whole dialogue has played.
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 7664));
		PhoneAppControl.me.HookOffButtonEnable ();
		// The gate stays held until the call ends, so no gated event can start a sequence during
		// the call.
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		// DeveloperCall goes through PlayerPrefsControl, while Break is written to PlayerPrefs
		// directly. CloudSave comes after both writes.
		PlayerPrefsControl.me.SetVars ("DeveloperCall", 4);
		PlayerPrefs.SetInt ("Break", 1);
		CloudControl.me.CloudSave ();
		HaveToWait = false;
	}

	/// <summary>
	/// Scripted emergency call shaped like Developer. It takes the gate directly, pauses 1 s, shows
	/// arrows during the 18-line dialogue and hides them afterwards. It then applies decoration 2
	/// and enables hang-up on the controller for the screen that is live.
	/// </summary>
	public IEnumerator Emergency()
	{
		HaveToWait = true;
		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_1"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_3"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_4"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_5"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_6"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_7"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_8"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_9"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_10"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_11"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_11_2"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_12"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_13"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_14"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_15"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_16"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_17"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_EMERGENCY_5_19"), 1));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
		TopBarControl.me.HideArrows ();
		TopBarControl.me.SetDecorations (2);
		// The hang-up button is on a different controller depending on the live screen: the phone
		// app's button with LiveScreen.PHONE, otherwise CallNum's.
		if (GameController.me.liveScreen == GameController.LiveScreen.PHONE)
		{
			PhoneAppControl.me.HookOffButtonEnable ();
		}
		else
		{
			CallNum.me.HookOffButtonEnable ();
		}
		// EmergencyCall is written only after the call has ended, so until then the variable keeps
		// its earlier value.
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		PlayerPrefsControl.me.SetVars ("EmergencyCall", 2); //이걸로 이벤트 확인 가능.
		HaveToWait = false;
	}

	//**********************
	//Lock Button Event
	//**********************

	public IEnumerator LockButtonEventIE()
	{
		// Delivers the first mother sequence a while after it is started. DeathNum is captured
		// before the 15 s delay, so a change during the delay or during the gate wait cancels the
		// run. After taking the gate it checks MotherFirstMessage again, because
		// LockButtonEventFast may have set it to 2 in the meantime; in that case the run only
		// releases the gate.
		int tempDeath = GameController.me.DeathNum;

		yield return new WaitForSeconds(15f);

		while (HaveToWait)
		{
			yield return null;
		}

		// A different DeathNum after both waits ends the run before it takes the gate.
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		// MotherFirstMessage goes 0 (not sent), 1 (sending), 2 (sent). A second run that gets the
		// gate later finds a non-zero value and skips the whole block.
		if (PlayerPrefsControl.me.GetVars ("MotherFirstMessage") == 0)
		{
			PlayerPrefsControl.me.SetVars ("MotherFirstMessage", 1);
			// The call is recorded as missed at once: the notification list, the app badge and
			// MissedCallNum are updated on the next lines without waiting for the player, and
			// NotiChanger.me.Refresh redraws after each counter change.
			PhoneAppControl.me.CallIncome (nameOfMother, numberOfMother, 3);

			TimeLineControl.me.CList.Add (new CallNotiList (nameOfMother, numberOfMother));
			MainAppsControl.me.AddNewMessage (1, 1);
			NotificationController.me.MissedCallNum ++;
			NotiChanger.me.Refresh ();

			// Three texts follow, one averageInterval apart, each adding one to MissedTextNum.
			// With 3 s pauses the last arrives about 9 s after the call.
			yield return new WaitForSeconds(averageInterval);

			MessageAppControl.me.MessageReceive (nameOfMother, numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_MOM_1_1"), 0);
			NotificationController.me.MissedTextNum ++;
			NotiChanger.me.Refresh ();

			yield return new WaitForSeconds(averageInterval);

			MessageAppControl.me.MessageReceive (nameOfMother, numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_MOM_1_2"), 0);
			NotificationController.me.MissedTextNum ++;
			NotiChanger.me.Refresh ();


			yield return new WaitForSeconds(averageInterval);

			MessageAppControl.me.MessageReceive (nameOfMother, numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_MOM_1_3"), 0);
			NotificationController.me.MissedTextNum ++;
			NotiChanger.me.Refresh ();
			PlayerPrefsControl.me.SetVars ("MotherFirstMessage", 2);

			// A one-minute pause while the gate is still held, so no other gated event can start
			// during it.
			yield return new WaitForSeconds(60);

			// The teacher texts are sent only if MainLock is 1 at this moment and
			// TeacherFirstMessage is still 0. Otherwise the run ends after the mother sequence.
			// TeacherFirstMessage follows the same 0, 1, 2 steps.
			if (PlayerPrefsControl.me.GetVars ("MainLock") == 1 && PlayerPrefsControl.me.GetVars ("TeacherFirstMessage") == 0)
			{
				PlayerPrefsControl.me.SetVars ("TeacherFirstMessage", 1);

				MessageAppControl.me.MessageReceive (nameOfTeacher, numberOfTeacher, I2.Loc.ScriptLocalization.Get ("LB_TEACHER_1_1"), 6);
				NotificationController.me.MissedTextNum ++;
				NotiChanger.me.Refresh ();

				yield return new WaitForSeconds(averageInterval);

				MessageAppControl.me.MessageReceive (nameOfTeacher, numberOfTeacher, I2.Loc.ScriptLocalization.Get ("LB_TEACHER_1_2"), 0);
				NotificationController.me.MissedTextNum ++;
				NotiChanger.me.Refresh ();


				yield return new WaitForSeconds(averageInterval);

				MessageAppControl.me.MessageReceive (nameOfTeacher, numberOfTeacher, I2.Loc.ScriptLocalization.Get ("LB_TEACHER_1_3"), 0);
				NotificationController.me.MissedTextNum ++;
				NotiChanger.me.Refresh ();
				PlayerPrefsControl.me.SetVars ("TeacherFirstMessage", 2);
			}
		}

		HaveToWait = false;
	}

	/// <summary>
	/// Instant version of the lock-button event. It writes the same texts straight into the message
	/// history with fixed timestamps, each sequence only if its variable is still 0, then sorts the
	/// history and marks both variables 2 so LockButtonEventIE will skip them. It changes no
	/// notification counter and does not use the gate.
	/// </summary>
	public void LockButtonEventFast()
	{
		if (PlayerPrefsControl.me.GetVars ("MotherFirstMessage") == 0)
		{
			// Timestamps step by one second within each sequence, and the teacher set starts one
			// second after the mother set.
			MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,11,4,21,28,1), 1, I2.Loc.ScriptLocalization.Get ("LB_MOM_1_1"), 0));
			MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,11,4,21,28,2), 1, I2.Loc.ScriptLocalization.Get ("LB_MOM_1_2"), 0));
			MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfMother, numberOfMother, new System.DateTime(2014,11,4,21,28,3), 1, I2.Loc.ScriptLocalization.Get ("LB_MOM_1_3"), 0));
		}
		if (PlayerPrefsControl.me.GetVars ("TeacherFirstMessage") == 0)
		{
			MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfTeacher, numberOfTeacher, new System.DateTime(2014,11,4,21,28,2), 1, I2.Loc.ScriptLocalization.Get ("LB_TEACHER_1_1"), 6));
			MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfTeacher, numberOfTeacher, new System.DateTime(2014,11,4,21,28,3), 1, I2.Loc.ScriptLocalization.Get ("LB_TEACHER_1_2"), 0));
			MessageAppControl.me.HistoryList.Add (new MessageHistory(nameOfTeacher, numberOfTeacher, new System.DateTime(2014,11,4,21,28,4), 1, I2.Loc.ScriptLocalization.Get ("LB_TEACHER_1_3"), 0));
		}

		MessageAppControl.me.HistoryList.Sort ();
		PlayerPrefsControl.me.SetVars ("MotherFirstMessage", 2);
		PlayerPrefsControl.me.SetVars ("TeacherFirstMessage", 2);
	}

	//**********************
	//Who Is Dickey?
	//**********************

	public IEnumerator FirstCallFromManIE()
	{
		// Places the first incoming call from the nameOfMan contact and repeats it after refusals.
		// It takes the gate without checking it or DeathNum. HeWillCallAgain is raised while the
		// call is pending and lowered right before CallIncome. FirstCallFromMan must already be 1
		// when the call is placed, because this method does not set it; after that, 3 leads to
		// another call and 2 to the conversation.
		GameController.me.HeWillCallAgain = true;
		HaveToWait = true;

		// UpTouchStack and DownTouchStack bracket each delay before a call: the stack is raised
		// before the wait and lowered right after CallIncome, so the pair balances on every path
		// that places a call.
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);

		// Any alarm popup is waited out first, then any call in progress, before the phone rings.
		while (AlarmControl.me.IsOn)
		{
			yield return null;
		}
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
			
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		// Ladder of attempts, with 3 standing for a refusal. Call 1 gives 3: reset to 1 and call
		// again after 2 s. Call 2 gives 3: the same. Call 3 gives 3: send LB_MAN_16, hold
		// HeWillCallAgain for 10 s, call a fourth time. Call 4 gives 3: start Ending0. A 2 at any
		// step makes each later while fall through and each == 3 test fail, so control reaches the
		// == 2 branch. Resetting to 1 before a redial is what makes the next while wait.
		while (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("FirstCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("FirstCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 1)
		{
			yield return null;
		}
		// Third refusal: a text goes out first and HeWillCallAgain stays up for 10 s. The fourth
		// call also waits for any call already in progress.
		if (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 3)
		{
			PlayerPrefsControl.me.SetVars ("FirstCallFromMan", 1);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_16"), 0);
			GameController.me.HeWillCallAgain = true;
			yield return new WaitForSeconds(10f);

			GameController.me.HeWillCallAgain = false;
			GameController.me.UpTouchStack();
			yield return new WaitForSeconds(2f);
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 3)
		{
			// A fourth decline leads to the no-answer ending.
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("FirstCallFromMan") == 2)
		{
			// Answered path: a one-second pause, then the dialogue with arrows, then hang-up is
			// enabled. FirstCallFromMan becomes 4 and the gate is released only after the call
			// ends.
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_1"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_2"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_3"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_4"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_5"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_6"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_7"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_8"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_9"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_10"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_11"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_12"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_13"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_14"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_15"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_16"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_17"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_1_20"), 1));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PlayerPrefsControl.me.SetVars ("FirstCallFromMan", 4);
			HaveToWait = false;
		}
	}

	public IEnumerator TutorialAfterToDoInstall()
	{
		PlayerPrefsControl.me.SetVars ("TutorialAfterToDoInstall", 1);
		// DeathNum is captured before the gate wait; comparing it afterwards shows whether it
		// changed while this run was waiting.
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_1"), 1, false));
		ToDoAppControl.me.ToDoReceive (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_2"), 2, false, false);
		PlayerPrefsControl.me.SetVars ("ProfileOfDickie", 1);
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_1_21"), 0);
		PlayerPrefsControl.me.SetVars ("TutorialAfterToDoInstall", 2);
		yield return new WaitForSeconds(averageInterval);
		HaveToWait = false;
	}

	public IEnumerator TutorialAfterToDoInstall2()
	{
		PlayerPrefsControl.me.SetVars ("TutorialAfterToDoInstall2", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_1_22"), 0);
		PlayerPrefsControl.me.SetVars ("TutorialAfterToDoInstall2", 2);
		yield return new WaitForSeconds(averageInterval);
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_3"), 3, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_4"), 4, false));
		ToDoAppControl.me.ToDoReceive (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_5"), 5, false, false);
		PlayerPrefsControl.me.SetVars ("ProfileOfDickie2", 1);
		HaveToWait = false;
	}

	public IEnumerator TutorialAfterToDoInstall3()
	{
		PlayerPrefsControl.me.SetVars ("TutorialAfterToDoInstall3", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_1_23"), 0);
		PlayerPrefsControl.me.SetVars ("TutorialAfterToDoInstall3", 2);
		yield return new WaitForSeconds(averageInterval);
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_6"), 6, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_61"), 61, false));
		ToDoAppControl.me.ToDoReceive (I2.Loc.ScriptLocalization.Get ("LB_TODO_1"), I2.Loc.ScriptLocalization.Get ("LB_TODO_1_62"), 62, false, false);
		PlayerPrefsControl.me.SetVars ("ProfileOfDickie3", 1);
		HaveToWait = false;
	}

	/// <summary>
	/// Sends a three-text reply from nameOfMan at most once, after the third tutorial step. After
	/// the gate and DeathNum checks it pauses averageInterval, then checks. If ProfileOfDickie3 is
	/// not 1 or TooManyXInWhoIsDickie is already non-zero, it only releases the gate, so later runs
	/// send nothing.
	/// </summary>
	public IEnumerator TooManyX()
	{
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(averageInterval);
		if (PlayerPrefsControl.me.GetVars ("ProfileOfDickie3") == 1 && PlayerPrefsControl.me.GetVars ("TooManyXInWhoIsDickie") == 0)
		{
			PlayerPrefsControl.me.SetVars ("TooManyXInWhoIsDickie", 1);
			// ShowTyping is matched by OffTyping after the last text, and the texts in between
			// arrive averageInterval apart.
			MessageAppControl.me.ShowTyping (numberOfMan);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_2_1"), 0);
			yield return new WaitForSeconds(averageInterval);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_2_2"), 0);
			yield return new WaitForSeconds(averageInterval);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_2_3"), 0);
			MessageAppControl.me.OffTyping ();
			PlayerPrefsControl.me.SetVars ("TooManyXInWhoIsDickie", 2);
		}
		HaveToWait = false;
	}

	/// <summary>
	/// Second call from nameOfMan, using the same four-attempt ladder as FirstCallFromManIE but
	/// behind the gate. It raises HeWillCallAgain at once and lowers it again if the DeathNum check
	/// cancels the call. SecondCallFromMan must be 1 when the call is placed; this method writes it
	/// only as a reset to 1 before each redial and 4 at the end.
	/// </summary>
	public IEnumerator SecondCallFromManIE()
	{
		int tempDeath = GameController.me.DeathNum;
		GameController.me.HeWillCallAgain = true;

		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
		{
			GameController.me.HeWillCallAgain = false;
			yield break;
		}

		HaveToWait = true;
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("SecondCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("SecondCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 3)
		{
			PlayerPrefsControl.me.SetVars ("SecondCallFromMan", 1);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_16"), 0);
			GameController.me.HeWillCallAgain = true;
			yield return new WaitForSeconds(10f);

			GameController.me.HeWillCallAgain = false;
			GameController.me.UpTouchStack();
			yield return new WaitForSeconds(2f);
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 3)
		{
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("SecondCallFromMan") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_1"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_3"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_4"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_5"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_6"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_7"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_8"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_9"), 1));

			// Extra lines are added only when PlayerPrefs Fourth is 1, which EndingAll sets the
			// first time ending 4 is reached. KillDickey 1 then selects the other version of the
			// first extra line.
			if (PlayerPrefs.GetInt ("Fourth", 0) == 1)
			{
				if (PlayerPrefs.GetInt ("KillDickey", 0) == 1)
				{
					chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_10_1"), 1));
				}
				else
				{
					chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_10"), 1));
				}

				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_6_11"), 1));
			}
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PlayerPrefsControl.me.SetVars ("SecondCallFromMan", 4);

			if (PlayerPrefs.GetInt ("Fourth", 0) == 0)
			{
				yield return new WaitForSeconds(averageInterval);

				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_7"), 7, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_8"), 8, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_9"), 9, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_10"), 10, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_11"), 11, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_12"), 12, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_13"), 13, false));
				ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_14"), 14, false));
				ToDoAppControl.me.ToDoReceive(I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_15"), 15, false, false);
				PlayerPrefsControl.me.SetVars ("TerrorEvidence", 1);
			}
			else
			{
				yield return new WaitForSeconds(1);
				NotificationController.me.AppInput (1);
				MainAppsControl.me.AddNewMessage(1, 4);
			}

			HaveToWait = false;
		}
	}

	public IEnumerator SMSAfterLawDown()
	{
		PlayerPrefsControl.me.SetVars ("SMSAfterLawDown", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;
		
		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_AFTER_LAW_1"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_AFTER_LAW_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_AFTER_LAW_3"), 0); 
		MessageAppControl.me.OffTyping ();
		PlayerPrefsControl.me.SetVars ("SMSAfterLawDown", 2);

		yield return new WaitForSeconds(averageInterval);
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_7"), 7, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_8"), 8, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_9"), 9, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_10"), 10, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_11"), 11, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_12"), 12, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_13"), 13, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_14"), 14, false));
		ToDoAppControl.me.ToDoReceive(I2.Loc.ScriptLocalization.Get ("LB_TODO_2"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_15"), 15, false, false);
		PlayerPrefsControl.me.SetVars ("TerrorEvidence", 1);
		HaveToWait = false;
	}

	/// <summary>
	/// Same pattern as TooManyX for the terror stage: one pass under the gate, and the three texts
	/// only if TerrorEvidence is 1 and TooManyXInTerror is still 0. Update waits for TerrorEvidence
	/// 2, a value nothing in this class writes.
	/// </summary>
	public IEnumerator TooManyXInTerror()
	{
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(averageInterval);
		if (PlayerPrefsControl.me.GetVars ("TerrorEvidence") == 1 && PlayerPrefsControl.me.GetVars ("TooManyXInTerror") == 0)
		{
			PlayerPrefsControl.me.SetVars ("TooManyXInTerror", 1);
			MessageAppControl.me.ShowTyping (numberOfMan);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_5_1"), 0);
			yield return new WaitForSeconds(averageInterval);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_5_3"), 0);
			yield return new WaitForSeconds(averageInterval);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_5_4"), 0);
			MessageAppControl.me.OffTyping ();
			PlayerPrefsControl.me.SetVars ("TooManyXInTerror", 2);
		}
		HaveToWait = false;
	}

	/// <summary>
	/// Counts repeated triggers instead of using the gate. Each of the first five calls sends one
	/// text. The sixth resets the counter to 0, records a save point, sets EndingCallFromMan to 1
	/// and starts Ending1. HaveToWait is not checked, so a text can arrive while another sequence
	/// holds the gate.
	/// </summary>
	public void TooManyXInTerrorRandom()
	{
		x_Count_For_Terror ++;
		if (x_Count_For_Terror == 6) {
			x_Count_For_Terror = 0;
			SavePointControl.me.TempSaveStats ();
			SavePointControl.me.SaveList.Add (new TimeLine (EventController_LB.me.nameOfMan, EventController_LB.me.numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_SAVE_BINCOMING"), 1));
			SavePointControl.me.SaveList.Sort ();
			// EndingCallFromMan must be 1 before Ending1 starts, because Ending1's first wait loop
			// ends at once on any other value.
			PlayerPrefsControl.me.SetVars("EndingCallFromMan", 1);
			StartCoroutine(Ending1());
		}
		else {
			// Joining the prefix with the counter gives the keys LB_MAN_3_1 to LB_MAN_3_5 in turn.
			// A counter of 6 never reaches this line, because the branch above handles it.
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_3_" + x_Count_For_Terror), 0);
		}
	}

	/// <summary>
	/// Incoming call from the mother contact, with one attempt only; SMSForGathering starts it
	/// after setting FirstCallFromMother to 1. A 3 sends two texts and marks the variable 4; a 2
	/// hands over to Ending2. HeWillCallAgain is raised at once and lowered again if the DeathNum
	/// check cancels the call.
	/// </summary>
	public IEnumerator CallFromMother()
	{
		GameController.me.HeWillCallAgain = true;

		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
		{
			GameController.me.HeWillCallAgain = false;
			yield break;
		}

		HaveToWait = true;
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMother, numberOfMother, 3);
		GameController.me.DownTouchStack();

		while (PlayerPrefsControl.me.GetVars ("FirstCallFromMother") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("FirstCallFromMother") == 3)
		{
			// 4 is written before the texts, so the variable already reads as finished while the
			// texts are still arriving.
			PlayerPrefsControl.me.SetVars ("FirstCallFromMother", 4);
			yield return new WaitForSeconds(averageInterval);
			MessageAppControl.me.ShowTyping (numberOfMother);
			MessageAppControl.me.MessageReceive (nameOfMother, numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_MOM_2_1"), 0); 
			yield return new WaitForSeconds(averageInterval);
			MessageAppControl.me.MessageReceive (nameOfMother, numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_MOM_2_2"), 0); 
			MessageAppControl.me.OffTyping ();
			// The pause after the last text keeps the gate held one averageInterval longer.
			yield return new WaitForSeconds(averageInterval);


		}
		else if (PlayerPrefsControl.me.GetVars ("FirstCallFromMother") == 2)
		{
			// Ending2 takes the lock itself and keeps it, so this branch leaves it set.
			StartCoroutine (Ending2());
			yield break;
		}
		HaveToWait =false;
	}

	//**********************
	//What Is The Gathering?
	//**********************

	public IEnumerator MessageFromMother()
	{
		// Sends one text from the mother contact after averageInterval. MotherOneMessage is set to
		// 1 before the gate wait and to 2 once the text is sent.
		PlayerPrefsControl.me.SetVars ("MotherOneMessage", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMother, numberOfMother, I2.Loc.ScriptLocalization.Get ("LB_MOM_3"), 0); 
		PlayerPrefsControl.me.SetVars ("MotherOneMessage", 2);
		HaveToWait =false;
	}

	/// <summary>
	/// Call from nameOfMarge that can lead to a call from nameOfMan. MargeFirstCall is set to 1
	/// here, before the gate wait, so the call does not need anything else to set it first. On a
	/// refusal (3) it is marked 4 and SMSFromMarge starts. On an answer (2) a short dialogue plays,
	/// then a caution call from nameOfMan uses the four-attempt ladder on MargeCautionManCall; its
	/// answered path also marks both variables 4 and starts SMSFromMarge.
	/// </summary>
	public IEnumerator CallFromMarge()
	{
		GameController.me.HeWillCallAgain = true;
		PlayerPrefsControl.me.SetVars ("MargeFirstCall", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
		{
			GameController.me.HeWillCallAgain = false;
			yield break;
		}

		HaveToWait = true;
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMarge, numberOfMarge, 5);
		GameController.me.DownTouchStack();

		while (PlayerPrefsControl.me.GetVars ("MargeFirstCall") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("MargeFirstCall") == 3)
		{
			PlayerPrefsControl.me.SetVars ("MargeFirstCall", 4);

			// StartCoroutine runs SMSFromMarge at once up to its first yield. It finds the gate
			// still set and waits, and the release on the next line lets it take the gate on a
			// later frame.
			StartCoroutine (SMSFromMarge());
			HaveToWait = false;
		}
		else if (PlayerPrefsControl.me.GetVars ("MargeFirstCall") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_6"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_6"), 2));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}

			GameController.me.UpTouchStack();
			yield return new WaitForSeconds(2f);
			// MargeCautionManCall is set to 1 after the 2 s delay but before the call, so the
			// first wait of the ladder has a value to wait on.
			PlayerPrefsControl.me.SetVars ("MargeCautionManCall", 1);
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
			while (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 1)
			{
				yield return null;
			}
			if (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 3)
			{
				GameController.me.UpTouchStack();
				PlayerPrefsControl.me.SetVars ("MargeCautionManCall", 1);
				yield return new WaitForSeconds(2f);
				PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
				GameController.me.DownTouchStack();
			}
			while (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 1)
			{
				yield return null;
			}
			if (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 3)
			{
				GameController.me.UpTouchStack();
				PlayerPrefsControl.me.SetVars ("MargeCautionManCall", 1);
				yield return new WaitForSeconds(2f);
				PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
				GameController.me.DownTouchStack();
			}
			while (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 1)
			{
				yield return null;
			}
			if (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 3)
			{
				PlayerPrefsControl.me.SetVars ("MargeCautionManCall", 1);
				MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_16"), 0);
				GameController.me.HeWillCallAgain = true;
				yield return new WaitForSeconds(10f);

				GameController.me.HeWillCallAgain = false;
				GameController.me.UpTouchStack();
				yield return new WaitForSeconds(2f);
				while (GameController.me.IsOnThePhone)
				{
					yield return null;
				}
				PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
				GameController.me.DownTouchStack();
			}
			while (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 1)
			{
				yield return null;
			}
			if (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 3)
			{
				// Ending0 takes the lock itself and keeps it, so this branch leaves it set.
				StartCoroutine (Ending0()); 
				yield break;
			}
			else if (PlayerPrefsControl.me.GetVars ("MargeCautionManCall") == 2)
			{
				yield return new WaitForSeconds(1f);
				ChattingControl.me.PopUpStart ();
				TopBarControl.me.ShowArrows ();
				List<ChattingContent> manCautionContentList = new List<ChattingContent>();
				manCautionContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_10_1"), 1));
				manCautionContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_10_2"), 1));
				manCautionContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_10_3"), 1));
				yield return StartCoroutine (ChattingControl.me.ChattingList (manCautionContentList, 0));
				TopBarControl.me.HideArrows ();
				PhoneAppControl.me.HookOffButtonEnable ();
				while (GameController.me.IsOnThePhone)
				{
					yield return null;
				}
				PlayerPrefsControl.me.SetVars ("MargeCautionManCall", 4);
				PlayerPrefsControl.me.SetVars ("MargeFirstCall", 4);
				StartCoroutine (SMSFromMarge());
			}
			HaveToWait = false;
		}
	}

	/// <summary>
	/// Private five-text sequence from nameOfMarge, started only by CallFromMarge. It waits on the
	/// gate like the public events. With 3 s intervals the texts land at about 3, 6, 9, 12 and 15 s
	/// after it takes the gate. It writes no progress variable, so MargeFirstCall 4 set by the
	/// caller is the only record that it was started.
	/// </summary>
	IEnumerator SMSFromMarge()
	{
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait) {
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.ShowTyping(numberOfMarge);
		MessageAppControl.me.MessageReceive (nameOfMarge, numberOfMarge, I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_1"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMarge, numberOfMarge, I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMarge, numberOfMarge, I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_3"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMarge, numberOfMarge, I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_4"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMarge, numberOfMarge, I2.Loc.ScriptLocalization.Get ("LB_MARGE_1_5"), 0); 
		MessageAppControl.me.OffTyping();
		HaveToWait =false;
	}

	//**********************
	//Who Is Behind?
	//**********************

	public IEnumerator MessageFromFather()
	{
		// Three texts from the father contact, starting 2 s after the gate is taken.
		// FatherFirstSMS is set to 1 before the gate wait and to 2 after the last text.
		PlayerPrefsControl.me.SetVars ("FatherFirstSMS", 1);

		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfFather);
		MessageAppControl.me.MessageReceive (nameOfFather, numberOfFather, I2.Loc.ScriptLocalization.Get ("LB_FATHER_1_1"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfFather, numberOfFather, I2.Loc.ScriptLocalization.Get ("LB_FATHER_1_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfFather, numberOfFather, I2.Loc.ScriptLocalization.Get ("LB_FATHER_1_3"), 0); 
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("FatherFirstSMS", 2);
		HaveToWait =false;
	}

	/// <summary>
	/// Dialogue for a call with the father contact. It takes the gate directly, makes no DeathNum
	/// check and places no CallIncome, starting straight at the dialogue. FatherCall becomes 4
	/// after the hang-up.
	/// </summary>
	public IEnumerator CallToFather()
	{
		HaveToWait = true;
		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_FATHER_2_1"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_FATHER_2_2"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_FATHER_2_3"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_FATHER_2_4"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_FATHER_2_5"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_FATHER_2_6"), 1));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
		TopBarControl.me.HideArrows ();
		PhoneAppControl.me.HookOffButtonEnable ();
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		PlayerPrefsControl.me.SetVars ("FatherCall", 4);
		HaveToWait = false;
	}

	/// <summary>
	/// Three-text sequence from nameOfMan. SMSForLocation is set to 1 before the gate wait and to 2
	/// after the last text.
	/// </summary>
	public IEnumerator MessageFromManForLocation()
	{
		PlayerPrefsControl.me.SetVars ("SMSForLocation", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_7_1"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_7_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_7_3"), 0); 
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("SMSForLocation", 2);
		HaveToWait =false;
	}

	//**********************
	//What Is Emma?
	//**********************

	public IEnumerator MessageFromManForEmma()
	{
		// One text from nameOfMan 2 s after the gate is taken. SMSForEmma is set to 1 before the
		// wait and to 2 after the text.
		PlayerPrefsControl.me.SetVars ("SMSForEmma", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		yield return new WaitForSeconds(2f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_8"), 0); 
		PlayerPrefsControl.me.SetVars ("SMSForEmma", 2);
		HaveToWait =false;
	}

	//**********************
	//What's Gossip?
	//**********************

	public IEnumerator MessageFromManForRiot()
	{
		// After the 2 s pause this also waits for any AlarmControl popup to close before the first
		// text. It holds the gate one more averageInterval before SMSForRiot becomes 2.
		PlayerPrefsControl.me.SetVars ("SMSForRiot", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);

		while (AlarmControl.me.IsOn)
		{
			yield return null;
		}

		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_11_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_11_3"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_11_5"), 0); 
		MessageAppControl.me.OffTyping();
		yield return new WaitForSeconds(averageInterval);
		PlayerPrefsControl.me.SetVars ("SMSForRiot", 2);
		HaveToWait =false;
	}

	//**********************
	//How To Install Dickey? part 1
	//**********************

	public void InstalledLaw()
	{
		// Runs at once, without waiting. While LawAppClicked is 0 it shows the install popup and
		// sets the variable to 1; any later call shows the already-installed popup instead.
		if (PlayerPrefsControl.me.GetVars ("LawAppClicked") == 0)
		{
			AlarmControl.me.PopUp(I2.Loc.ScriptLocalization.Get ("LB_LAW_INSTALL"));
			PlayerPrefsControl.me.SetVars ("LawAppClicked", 1);
		}
		else
		{
			AlarmControl.me.PopUp (I2.Loc.ScriptLocalization.Get ("LB_LAW_ALREADY"));
		}
	}

	/// <summary>
	/// One text from nameOfMan, sent after 2 s and only once any AlarmControl popup is closed, such
	/// as the one InstalledLaw opens.
	/// </summary>
	public IEnumerator SMSForApp()
	{
		PlayerPrefsControl.me.SetVars ("SMSForApps", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;
		
		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		while (AlarmControl.me.IsOn)
		{
			yield return null;
		}

		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_12_1"), 0); 
		PlayerPrefsControl.me.SetVars ("SMSForApps", 2);
		HaveToWait =false;
	}

	//**********************
	//How To Install Dickey? part 2
	//**********************

	public IEnumerator SMSForGathering()
	{
		SavePointControl.me.SaveList.Add (new TimeLine (I2.Loc.ScriptLocalization.Get ("LB_TODO_2_12"), I2.Loc.ScriptLocalization.Get ("LB_TODO_2_12"), I2.Loc.ScriptLocalization.Get ("LB_SAVE_BTODO"), 3));
		SavePointControl.me.SaveList.Sort ();
		PlayerPrefsControl.me.SetVars ("SMSForGathering", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_14_1"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_14_2"), 0);
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("SMSForGathering", 2);

		yield return new WaitForSeconds(averageInterval);
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_5"), I2.Loc.ScriptLocalization.Get ("LB_TODO_5_17"), 17, false));
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_5"), I2.Loc.ScriptLocalization.Get ("LB_TODO_5_18"), 18, false));
		ToDoAppControl.me.ToDoReceive(I2.Loc.ScriptLocalization.Get ("LB_TODO_5"), I2.Loc.ScriptLocalization.Get ("LB_TODO_5_19"), 19, false, false);
		PlayerPrefsControl.me.SetVars ("WhatIsGathering", 1);

		// FirstCallFromMother is set to 1 before CallFromMother starts, because CallFromMother
		// waits while the value is 1. The new coroutine finds the gate still held by this run and
		// proceeds only after the release below.
		if (PlayerPrefsControl.me.GetVars ("FirstCallFromMother") == 0)
		{
			PlayerPrefsControl.me.SetVars ("FirstCallFromMother", 1);
			StartCoroutine (CallFromMother());
		}

		HaveToWait =false;
	}

	public IEnumerator SMSForNumber()
	{
		PlayerPrefsControl.me.SetVars ("SMSForNumber", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_17_1"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_17_2"), 0);
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("SMSForNumber", 2);
		yield return new WaitForSeconds(averageInterval);
		ToDoAppControl.me.ToDoReceive(I2.Loc.ScriptLocalization.Get ("LB_TODO_6_21"), "", 21, false, false);
		PlayerPrefsControl.me.SetVars ("WhatIsNumber", 1);
		HaveToWait =false;
	}

	/// <summary>
	/// First of three short one-text events, each with its own progress key. After taking the gate
	/// it waits only 0.5 s before the text.
	/// </summary>
	public IEnumerator SMSFor430()
	{
		PlayerPrefsControl.me.SetVars ("SMSFromManFor5Times", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(.5f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_STANLEY_1"), 0);
		PlayerPrefsControl.me.SetVars ("SMSFromManFor5Times", 2);
		HaveToWait =false;
	}

	/// <summary>
	/// Second of the three, the same as the first apart from its key and text.
	/// </summary>
	public IEnumerator SMSFor430_2()
	{
		PlayerPrefsControl.me.SetVars ("SMSFromManFor20Times", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(.5f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_STANLEY_2"), 0);
		PlayerPrefsControl.me.SetVars ("SMSFromManFor20Times", 2);
		HaveToWait =false;
	}

	/// <summary>
	/// Third of the three. It also sets top-bar decoration 3 and waits averageInterval before its
	/// text.
	/// </summary>
	public IEnumerator SMSFor430_3()
	{
		PlayerPrefsControl.me.SetVars ("SMSFromManFor50Times", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;
		HaveToWait = true;
		yield return new WaitForSeconds(.5f);
		TopBarControl.me.SetDecorations (3);
		yield return new WaitForSeconds(averageInterval);


		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_STANLEY_3"), 0);
		PlayerPrefsControl.me.SetVars ("SMSFromManFor50Times", 2);
		HaveToWait =false;
	}

	public void FacebookLoginEvent()
	{
		PlayerPrefsControl.me.SetVars ("FBLogin", 1);
		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_4"), I2.Loc.ScriptLocalization.Get ("LB_TODO_4_22"), 22, false));
		ToDoAppControl.me.ToDoReceive (I2.Loc.ScriptLocalization.Get ("LB_TODO_4"), I2.Loc.ScriptLocalization.Get ("LB_TODO_4_23"), 23, false, false);
	}

	public IEnumerator TwitterLoginEvent()
	{
		PlayerPrefsControl.me.SetVars ("SMSForTwitter", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		ToDoAppControl.me.TodoList.Add (new ToDo (I2.Loc.ScriptLocalization.Get ("LB_TODO_8"), I2.Loc.ScriptLocalization.Get ("LB_TODO_8_25"), 25, false));
		ToDoAppControl.me.ToDoReceive (I2.Loc.ScriptLocalization.Get ("LB_TODO_8"), I2.Loc.ScriptLocalization.Get ("LB_TODO_8_26"), 26, false, false);
		PlayerPrefsControl.me.SetVars ("TwitterLogin", 1);
		yield return new WaitForSeconds(2f);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_TWITTER_MAN_1"), 0);
		PlayerPrefsControl.me.SetVars ("SMSForTwitter", 2);
		HaveToWait = false;
	}

	/// <summary>
	/// Sets decoration 4 after 2 s, then sends two texts averageInterval apart. SMSAfterTwitter
	/// ends at 2.
	/// </summary>
	public IEnumerator SMSAfterTwitterLogin()
	{
		PlayerPrefsControl.me.SetVars ("SMSAfterTwitter", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(2f);

		TopBarControl.me.SetDecorations (4);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_TWITTER_MAN_2"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_TWITTER_MAN_3"), 0);
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("SMSAfterTwitter", 2);
		HaveToWait = false;
	}

	//**********************
	//What's Prestige?
	//**********************

	public IEnumerator SMSForGandi()
	{
		// Waits 2 s plus averageInterval, 5 s in all with the current interval, before three
		// texts. Another averageInterval passes before decoration 7 is set and SMSForGandi becomes
		// 2.
		PlayerPrefsControl.me.SetVars ("SMSForGandi", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		yield return new WaitForSeconds(2f);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_ENDING_GENIOUS_1"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_ENDING_GENIOUS_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_ENDING_GENIOUS_3"), 0);
		MessageAppControl.me.OffTyping();
		yield return new WaitForSeconds(averageInterval);
		TopBarControl.me.SetDecorations (7);
		PlayerPrefsControl.me.SetVars ("SMSForGandi", 2);

		HaveToWait = false;
	}
		
	/// <summary>
	/// Sends one of two literal replies from the nameOfTwitter contact, chosen by call0Ball1. The
	/// first run after the component loads sends CALL, the next BALL, then CALL again.
	/// TwitterReseted moves from 1 to 2 around the reply.
	/// </summary>
	public IEnumerator TwitterResetSMS()
	{
		PlayerPrefsControl.me.SetVars ("TwitterReseted", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;
		yield return new WaitForSeconds(1f);

		if (call0Ball1 == 0)
		{
			call0Ball1 = 1;
			MessageAppControl.me.MessageReceive (nameOfTwitter, numberOfTwitter, "<font=\"Replica6 SDF\">CALL", 0);
		}
		else
		{
			call0Ball1 = 0;
			MessageAppControl.me.MessageReceive (nameOfTwitter, numberOfTwitter, "<font=\"Replica6 SDF\">BALL", 0);
		}

		PlayerPrefsControl.me.SetVars ("TwitterReseted", 2);
		HaveToWait = false;
	}


	//**********************
	//What Is Sexy Time?
	//**********************

	public IEnumerator FBAllAchieved()
	{
		// Three texts from nameOfMan, starting 2 s after the gate is taken. SMSForPartyNComment is
		// set to 1 before the wait and to 2 after the texts.
		PlayerPrefsControl.me.SetVars ("SMSForPartyNComment", 1);
		int tempDeath = GameController.me.DeathNum;

		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_13_1"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_13_2"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_13_4"), 0);
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("SMSForPartyNComment", 2);

		HaveToWait =false;
	}

	/// <summary>
	/// Call from nameOfMan behind the gate, using the four-attempt ladder on GatheringCallFromMan,
	/// which must be 1 when the first call is placed. On an answer a nine-line dialogue plays, then
	/// the variable becomes 4 and the gate is released after the hang-up. A fourth refusal starts
	/// Ending0.
	/// </summary>
	public IEnumerator CallFromManForGatheringFound()
	{
		GameController.me.HeWillCallAgain = true;

		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}
		if (tempDeath != GameController.me.DeathNum)
		{
			GameController.me.HeWillCallAgain = false;
			yield break;
		}

		HaveToWait = true;

		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("GatheringCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("GatheringCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 3)
		{
			PlayerPrefsControl.me.SetVars ("GatheringCallFromMan", 1);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_16"), 0);
			GameController.me.HeWillCallAgain = true;
			yield return new WaitForSeconds(10f);

			GameController.me.HeWillCallAgain = false;
			GameController.me.UpTouchStack();
			yield return new WaitForSeconds(2f);
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 3)
		{
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("GatheringCallFromMan") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_1"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_2"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_3"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_4"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_5"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_6"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_7"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_8"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MAN_15_9"), 1));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PlayerPrefsControl.me.SetVars ("GatheringCallFromMan", 4);

			HaveToWait = false;
		}
	}

	/// <summary>
	/// Call with a single attempt. FastManCall is set to 1 before the gate wait. A refusal marks it
	/// 4 and releases the gate, with no redial and no ending. An answer plays six lines, sets
	/// decoration 6 while hang-up is available, and marks the variable 4 after the call.
	/// </summary>
	public IEnumerator FastManCall()
	{
		GameController.me.HeWillCallAgain = true;

		PlayerPrefsControl.me.SetVars ("FastManCall", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
		{
			GameController.me.HeWillCallAgain = false;
			yield break;
		}

		HaveToWait = true;

		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("FastManCall") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("FastManCall") == 3)
		{
			PlayerPrefsControl.me.SetVars ("FastManCall", 4);
			HaveToWait = false;
		}
		else if (PlayerPrefsControl.me.GetVars ("FastManCall") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FAST_1"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FAST_2"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FAST_3"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FAST_4"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FAST_5"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FAST_6"), 1));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			TopBarControl.me.SetDecorations (6);
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PlayerPrefsControl.me.SetVars ("FastManCall", 4);

			HaveToWait = false;
		}
	}

	//**********************
	//What Is God?
	//**********************

	public IEnumerator PictureAppPassCode()
	{
		// Two texts from nameOfMan. SMSForPrivatePic becomes 2 after them, but the gate is held
		// one more averageInterval.
		PlayerPrefsControl.me.SetVars ("SMSForPrivatePic", 1);
		int tempDeath = GameController.me.DeathNum;
		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
			yield break;

		HaveToWait = true;

		yield return new WaitForSeconds(2f);
		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_9_1"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_9_2"), 0); 
		MessageAppControl.me.OffTyping();
		PlayerPrefsControl.me.SetVars ("SMSForPrivatePic", 2);
		yield return new WaitForSeconds(averageInterval);

		HaveToWait =false;
	}

	/// <summary>
	/// Eighteen-line dialogue that takes the gate directly. After the chat, decoration 1 is set
	/// before hang-up is enabled, and GatheringCallToFriends is stored as 2 once the call ends.
	/// </summary>
	public IEnumerator CallToFriendsBeforeGathering()
	{
		HaveToWait = true;
		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_1"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_2"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_3"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_4"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_5"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_6"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_7"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_8"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_9"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_10"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_11"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_12"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_13"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_14"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_15"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_16"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_17"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MARGE_2_18"), 2));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
		TopBarControl.me.HideArrows ();
		TopBarControl.me.SetDecorations(1);
		PhoneAppControl.me.HookOffButtonEnable ();
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		PlayerPrefsControl.me.SetVars ("GatheringCallToFriends", 2);
		HaveToWait = false;
	}

	//**********************
	//Who's Dickey?
	//**********************

	public IEnumerator BluetoothConnectCall()
	{
		// Call scene that runs on its own. Unlike the other dialogues it sets
		// GameController.me.IsOnThePhone itself and ends the call itself, so no hang-up button is
		// offered. The touch stack, the bottom bar and the background music are taken at the start
		// and handed back at the end, after BluetoothConnectCall reaches 2 and another
		// averageInterval has passed.
		HaveToWait = true;

		GameController.me.UpTouchStack ();
		// IsOnThePhone is raised here because no CallIncome comes before this chat; it is lowered
		// again just after the music resumes.
		GameController.me.IsOnThePhone = true;
		UnderBarControl.me.HideBar ();

		PlayerPrefsControl.me.SetVars ("BluetoothConnectCall", 1);
		yield return new WaitForSeconds(2.5f);
		MusicAppControl.me.PauseBGM();
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_1"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_2"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_3"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_4"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_5"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_6"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_61"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_7"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_8"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_9"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_9_1"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_10"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_11"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_12"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_13"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_14"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_15"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_16"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_17"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_18"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_18_1"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_19"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_19_1"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_20"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_21"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_DICKEY_22"), 2));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 1));
		TopBarControl.me.HideArrows ();
		TopBarControl.me.SetDecorations (5);
		PlayerPrefsControl.me.SetVars ("BluetoothConnectCall", 2);

		yield return new WaitForSeconds(averageInterval);
		MusicAppControl.me.ResumeBGM();
		GameController.me.IsOnThePhone = false;
		// PopUpStop and SettingsControl's ChatEnded are called here and nowhere else in this
		// class.
		ChattingControl.me.PopUpStop ();
		SettingsControl.me.ChatEnded ();
		UnderBarControl.me.ShowBar ();
		GameController.me.DownTouchStack ();

		HaveToWait = false;
	}

	/// <summary>
	/// Partition-screen scene in three stages. First three opening lines and the input element,
	/// then a wait for KnockInputEnded, then one more line and the pill buttons with a wait for
	/// None0Red1Blue2. The red choice (1) plays a long text and ending 10; the blue choice (2) goes
	/// straight to ending 8. PillIsOn in PlayerPrefs is 1 only while the buttons wait for a choice.
	/// </summary>
	public IEnumerator PartitionInit()
	{
		HaveToWait = true;

		GameController.me.UpTouchStack();
		PlayerPrefsControl.me.SetVars ("PartitionInit", 1);
		yield return new WaitForSeconds (2.5f);

		// One list is cleared and refilled for each stage. PartitionScreenControl's ChattingList
		// is yielded on, so each stage starts after the previous one has finished playing.
		List<PartitionContent> chattingContentList = new List<PartitionContent>();
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_1"), 1));
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_2"), 1));
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_3"), 1));
		yield return StartCoroutine (PartitionScreenControl.me.ChattingList (chattingContentList));
		PartitionScreenControl.me.ShowInputPrefab ();
		PlayerPrefsControl.me.SetVars ("PartitionInit", 2);

		while (!KnockInputEnded)
		{
			yield return null;
		}
		yield return new WaitForSeconds(2f);

		chattingContentList.Clear ();
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_3_1"), 1));
		yield return StartCoroutine (PartitionScreenControl.me.ChattingList (chattingContentList));

		PartitionScreenControl.me.ShowPillButton ();
		// PillIsOn is written to PlayerPrefs directly rather than through PlayerPrefsControl, and
		// set back to 0 as soon as a choice arrives. EndingForPower also sets it to 0.
		PlayerPrefs.SetInt ("PillIsOn", 1);

		while (None0Red1Blue2 == 0)
		{
			yield return null;
		}
		PlayerPrefs.SetInt ("PillIsOn", 0);
		yield return new WaitForSeconds(2f);

		if (None0Red1Blue2 == 1)
		{
			chattingContentList.Clear ();
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_4"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_5"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_6"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_7"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_8"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_9"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_10"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_11"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_12"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_13"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_14"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_15"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_16"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_17"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_18"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_19"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_20"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_21"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_22"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_23"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_24"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_25"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_26"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_27"), 2));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_28"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_29"), 1));
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_MATRIX_30"), 1));
			yield return StartCoroutine (PartitionScreenControl.me.ChattingList (chattingContentList));
			// The red branch raises the touch stack again for its ending and lowers it after the
			// final text has started.
			GameController.me.UpTouchStack();

			//엔딩 10
			yield return new WaitForSeconds(averageInterval);
			// MainToEnding is started but not waited on; the title goes in after a fixed 5 s wait
			// instead.
			StartCoroutine(GraphicController.me.MainToEnding());
			EndingControl.me.ChangeSprite(10);
			yield return new WaitForSeconds(5f);
			TopBarControl.me.EndingTitleInput ("ENDING 10");
			// Tenth records ending 10 in PlayerPrefs before the cloud save.
			PlayerPrefs.SetInt ("Tenth", 1);
			CloudControl.me.CloudSave();
			TopBarControl.me.SetDecorations (0);
			yield return new WaitForSeconds(6f);
			// Each paragraph starts with WriteText, the loop polls IsTyping until the text is
			// written, and endingInterval passes before the next paragraph. Example: if each of
			// three paragraphs takes t seconds to write, the final text starts 11 + 3t + 15 s
			// after the sprite change, counting the 5 s and 6 s waits.
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_RED_1")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_RED_2")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_RED_3")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			// The final paragraph is started without waiting. This branch uses
			// WriteTextLastForReplicaEnding instead of WriteTextLast, then clears the save list.
			StartCoroutine (EndingControl.me.WriteTextLastForReplicaEnding (I2.Loc.ScriptLocalization.Get ("LB_ENDING_RED_4")));
			SavePointControl.me.SaveList.Clear ();

			//엔딩 10
			GameController.me.DownTouchStack();
		}
		else if (None0Red1Blue2 == 2)
		{
			GameController.me.UpTouchStack();
			//엔딩 8
			StartCoroutine(GraphicController.me.MainToEnding());
			EndingControl.me.ChangeSprite(8);
			yield return new WaitForSeconds(5f);
			TopBarControl.me.EndingTitleInput ("ENDING 8");
			PlayerPrefs.SetInt ("Eighth", 1);
			CloudControl.me.CloudSave();
			TopBarControl.me.SetDecorations (0);
			yield return new WaitForSeconds(6f);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_BLUE_1")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_BLUE_2")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_BLUE_3")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_BLUE_4"), 4));
			SavePointControl.me.SaveList.Clear ();

			GameController.me.DownTouchStack();
		}

		// Matches the UpTouchStack at the top of the method; each branch has already balanced its
		// own pair before reaching here.
		GameController.me.DownTouchStack();
	}
		
	//**********************
	//What Should I Do?
	//**********************

	public IEnumerator PartitionInitForFestival()
	{
		// Final festival choice. It raises the touch stack and HeWillCallAgain before the gate
		// wait, with no DeathNum check. It writes EndingAllFromMan 1, so Update's condition for
		// EndingAll can no longer start it, then waits for any call to end and switches to the
		// partition screen. Three lines play, a pill is chosen, and either choice plays one more
		// line. After averageInterval every PlayerPrefs key is deleted and the game restarts.
		GameController.me.UpTouchStack();
		GameController.me.HeWillCallAgain = true;
		while (HaveToWait)
		{
			yield return null;
		}
		// The gate is taken once it is free, with no DeathNum comparison.
		HaveToWait = true;
		yield return new WaitForSeconds(2f);
		PlayerPrefsControl.me.SetVars ("EndingAllFromMan", 1);

		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;

		//다이얼로그를 풀로 변형
		yield return StartCoroutine(GraphicController.me.GameToPartitionForFest());

		yield return new WaitForSeconds(2.5f);

		List<PartitionContent> chattingContentList = new List<PartitionContent>();
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_FEST1"), 1));
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_FEST2"), 1));
		chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_FEST3"), 1));
		yield return StartCoroutine (PartitionScreenControl.me.ChattingList (chattingContentList));
		PartitionScreenControl.me.ShowPillButtonForFest ();

		while (None0Red1Blue2 == 0)
		{
			yield return null;
		}

		if (None0Red1Blue2 == 1)
		{
			chattingContentList.Clear ();
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_FEST4"), 1));
			yield return StartCoroutine (PartitionScreenControl.me.ChattingList (chattingContentList));
		}
		else if (None0Red1Blue2 == 2)
		{
			chattingContentList.Clear ();
			chattingContentList.Add (new PartitionContent (I2.Loc.ScriptLocalization.Get ("LB_FEST5"), 1));
			yield return StartCoroutine (PartitionScreenControl.me.ChattingList (chattingContentList));
		}
		yield return new WaitForSeconds(averageInterval);
		GameController.me.DownTouchStack();
		// DeleteAll removes every PlayerPrefs key before the restart, including the ending keys
		// such as Fourth and KillDickey that Awake, BeforeEvent and EndingAll read.
		PlayerPrefs.DeleteAll();
		EndingControl.me.RestartTheGame ();
	}

	/// <summary>
	/// Ending 9, run directly with no gate wait: sprite and title, Ninth stored and cloud-saved,
	/// two paragraphs and the final one, then PillIsOn set back to 0.
	/// </summary>
	public IEnumerator EndingForPower()
	{
		HaveToWait = true;

		GameController.me.UpTouchStack();
		//엔딩 9
		StartCoroutine(GraphicController.me.MainToEnding());
		EndingControl.me.ChangeSprite(9);
		yield return new WaitForSeconds(5f);
		TopBarControl.me.EndingTitleInput ("ENDING 9");
		PlayerPrefs.SetInt ("Ninth", 1);
		CloudControl.me.CloudSave();
		TopBarControl.me.SetDecorations (0);
		yield return new WaitForSeconds(6f);
		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_REBOOT_1")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_REBOOT_2")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_REBOOT_3"), 4));

		PlayerPrefs.SetInt ("PillIsOn", 0);
		//엔딩 9
		GameController.me.DownTouchStack();
	}

	/// <summary>
	/// Ending 11. After averageInterval it waits until touch is available and no call is open, then
	/// shows the ending. Eleventh is set without a CloudSave of its own; the only CloudSave here
	/// comes after KillDickey is set to 2. KillDickey 2 makes Awake choose the alternative names on
	/// the next load and leaves out BeforeEvent's extra law.
	/// </summary>
	public IEnumerator DeathToDickey()
	{
		HaveToWait = true;

		yield return new WaitForSeconds(averageInterval);

		while (!GameController.me.IsTouchAvailable)
		{
			yield return null;
		}
		while(GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.UpTouchStack();
		//엔딩 11
		StartCoroutine(GraphicController.me.MainToEnding());
		EndingControl.me.ChangeSprite(11);
		yield return new WaitForSeconds(5f);
		TopBarControl.me.EndingTitleInput ("ENDING 11");
		PlayerPrefs.SetInt ("Eleventh", 1);
		TopBarControl.me.SetDecorations (0);
		yield return new WaitForSeconds(6f);
		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_11_1")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_11_2")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);
		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_11_3")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);
		StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_3"), 4));
		PlayerPrefs.SetInt ("KillDickey", 2);
		CloudControl.me.CloudSave();
		//엔딩 11
		GameController.me.DownTouchStack();
	}

	//Zero
	IEnumerator Ending0()
	{
		// Ending 0, which the call ladders start after the last refusal. It takes the gate without
		// waiting, sends three texts, and waits averageInterval + 2, which is 5 s with the current
		// interval. It then waits for touch to be available and for any call to end before the
		// ending screen.
		HaveToWait = true;

		// HeWillCallAgain stays up while the texts arrive and is lowered before the screen
		// changes.
		GameController.me.HeWillCallAgain = true;

		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_17"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_18"), 0);
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_19"), 0); 
		MessageAppControl.me.OffTyping();
		yield return new WaitForSeconds(averageInterval + 2);

		GameController.me.HeWillCallAgain = false;

		while (!GameController.me.IsTouchAvailable)
		{
			yield return null;
		}
		while(GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.UpTouchStack();
		//엔딩 0
		StartCoroutine(GraphicController.me.MainToEnding());
		EndingControl.me.ChangeSprite(0);
		yield return new WaitForSeconds(5f);
		TopBarControl.me.EndingTitleInput ("ENDING 0");
		PlayerPrefs.SetInt ("Zero", 1);
		CloudControl.me.CloudSave();
		TopBarControl.me.SetDecorations (0);
		yield return new WaitForSeconds(6f);
		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_NOTANSWER_1")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_NOTANSWER_2")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		// The final text starts without waiting and DownTouchStack follows at once; the gate stays
		// set.
		StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_3"),0));
		//엔딩 0
		GameController.me.DownTouchStack();
	}

	//First
	IEnumerator Ending1()
	{
		// Ending 1 call ladder with three attempts instead of four. Call 1 refused: call again.
		// Call 2 refused: call again. Call 3 refused: start Ending0. No warning text comes in
		// between. EndingCallFromMan must be 1 before it starts; TooManyXInTerrorRandom and
		// Ending2 both set it. An answer plays the dialogue and then ending 1.
		GameController.me.HeWillCallAgain = true;

		HaveToWait = true;
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("EndingCallFromMan")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("EndingCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingCallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingCallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("EndingCallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingCallFromMan")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingCallFromMan") == 3)
		{
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("EndingCallFromMan") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_8_0"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_8"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_9"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_10"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_11"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_12"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_13"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_14"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MORSE_4"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_15"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_16"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_17"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_18"), 1));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			GameController.me.UpTouchStack();
			//엔딩 1
			StartCoroutine(GraphicController.me.MainToEnding());
			EndingControl.me.ChangeSprite(1);
			yield return new WaitForSeconds(5f);
			TopBarControl.me.EndingTitleInput ("ENDING 1");
			// First records ending 1 in PlayerPrefs before the cloud save.
			PlayerPrefs.SetInt ("First", 1);
			CloudControl.me.CloudSave();
			TopBarControl.me.SetDecorations (0);
			yield return new WaitForSeconds(6f);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_2_1")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);

			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_2_2")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_3"),0));
			//엔딩 1
			GameController.me.DownTouchStack();
		}
	}

	/// <summary>
	/// Dialogue that leads into Ending1. It takes the gate, plays six lines and waits for the
	/// hang-up, then sets EndingCallFromMan to 1 so Ending1's first wait has something to wait on.
	/// </summary>
	public IEnumerator Ending2()
	{
		HaveToWait = true;

		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_2"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_3"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_4"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_5"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_6"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_2_7"), 2));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
		TopBarControl.me.HideArrows ();
		PhoneAppControl.me.HookOffButtonEnable ();
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		PlayerPrefsControl.me.SetVars ("EndingCallFromMan", 1);
		// The lock is cleared just before Ending1 starts, and Ending1 sets it again on its first
		// lines.
		HaveToWait = false;
		StartCoroutine (Ending1());
	}

	//Third
	public IEnumerator Ending3()
	{
		// Dialogue that leads into Ending3Follow. Achievement 21 is passed to AchievementControl
		// as soon as the chat ends, and hang-up is enabled only averageInterval later.
		// Ending3CallFromMan is set to 1 after the call.
		HaveToWait = true;

		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_1"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_2"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_3"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_4"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_5"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_6"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_7"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_8"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_9"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_10"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_HARAJUKU_2_11"), 2));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
		TopBarControl.me.HideArrows ();
		AchievementControl.me.AchievedOrNot (21, false);
		yield return new WaitForSeconds(averageInterval);
		PhoneAppControl.me.HookOffButtonEnable ();
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		PlayerPrefsControl.me.SetVars ("Ending3CallFromMan", 1);

		// The lock is cleared just before the follow-up starts, and the follow-up sets it again.
		HaveToWait = false;
		StartCoroutine (Ending3Follow());
	}

	/// <summary>
	/// Three-attempt ladder on Ending3CallFromMan, like Ending1. The answered path plays the long
	/// dialogue and shows ending 2, storing the PlayerPrefs key Second.
	/// </summary>
	IEnumerator Ending3Follow()
	{
		GameController.me.HeWillCallAgain = true;

		HaveToWait = true;
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("Ending3CallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("Ending3CallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan") == 3)
		{
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("Ending3CallFromMan") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_1"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_2"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_3"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_4"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_5"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_6"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_7"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_8"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_9"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_10"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_11"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_12"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_13"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_14"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_15"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_16"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_17"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_18"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_19"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_20"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_21"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MORSE_9"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_22"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_23"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_3_24"), 2));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
			TopBarControl.me.HideArrows ();

			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			GameController.me.UpTouchStack();
			//엔딩 2
			StartCoroutine(GraphicController.me.MainToEnding());
			EndingControl.me.ChangeSprite(2);
			yield return new WaitForSeconds(5f);
			TopBarControl.me.EndingTitleInput ("ENDING 2");
			PlayerPrefs.SetInt ("Second", 1);
			CloudControl.me.CloudSave();
			TopBarControl.me.SetDecorations (0);
			yield return new WaitForSeconds(6f);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_3_1")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);

			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_3_2")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_3"),0));
			//엔딩 2
			GameController.me.DownTouchStack();
		}
	}

	//Fourth
	public IEnumerator Ending4()
	{
		// Leads into Ending4Follow the same way Ending3 leads into Ending3Follow, setting
		// Ending4CallFromMan to 1 after the hang-up.
		HaveToWait = true;

		yield return new WaitForSeconds(1f);
		ChattingControl.me.PopUpStart ();
		TopBarControl.me.ShowArrows ();
		List<ChattingContent> chattingContentList = new List<ChattingContent>();
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_1"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_2"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_3"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_4"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_5"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_6"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_7"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_8"), 1));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_9"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_10"), 2));
		chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_11"), 1));
		yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
		TopBarControl.me.HideArrows ();

		PhoneAppControl.me.HookOffButtonEnable ();
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		PlayerPrefsControl.me.SetVars ("Ending4CallFromMan", 1);

		// The lock is cleared just before the follow-up starts, and the follow-up sets it again.
		HaveToWait = false;
		StartCoroutine (Ending4Follow());
	}

	/// <summary>
	/// Three-attempt ladder on Ending4CallFromMan. After the shared seven-line dialogue, the
	/// Location variable decides the rest: 0 gives ending 3 with key Third, and any other value
	/// gives ending 5 with key Fifth, each with its own closing lines and paragraphs.
	/// </summary>
	IEnumerator Ending4Follow()
	{
		GameController.me.HeWillCallAgain = true;

		HaveToWait = true;
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("Ending4CallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("Ending4CallFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan") == 3)
		{
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("Ending4CallFromMan") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_12"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_13"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_14"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_15"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_16"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_17"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_18"), 1));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));

			// Arrows stay visible across both dialogue parts; they are hidden only after the
			// branch-specific lines.
			if (PlayerPrefsControl.me.GetVars ("Location") == 0)
			{
				List<ChattingContent> ending3ContentList = new List<ChattingContent>();
				ending3ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_19_1"), 1));
				ending3ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MORSE_8"), 1));
				ending3ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_19_2"), 1));
				ending3ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_19_3"), 1));
				yield return StartCoroutine (ChattingControl.me.ChattingList (ending3ContentList, 0));
				TopBarControl.me.HideArrows ();

				PhoneAppControl.me.HookOffButtonEnable ();
				while (GameController.me.IsOnThePhone)
				{
					yield return null;
				}
				GameController.me.UpTouchStack();
				//엔딩 3
				StartCoroutine(GraphicController.me.MainToEnding());
				EndingControl.me.ChangeSprite(3);
				yield return new WaitForSeconds(5f);
				TopBarControl.me.EndingTitleInput ("ENDING 3");
				PlayerPrefs.SetInt ("Third", 1);
				CloudControl.me.CloudSave();
				TopBarControl.me.SetDecorations (0);
				yield return new WaitForSeconds(6f);
				StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_1_1")));
				while (EndingControl.me.IsTyping)
				{
					yield return null;
				}
				yield return new WaitForSeconds(endingInterval);

				StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_1_2")));
				while (EndingControl.me.IsTyping)
				{
					yield return null;
				}
				yield return new WaitForSeconds(endingInterval);
				StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_3"),0));
			}
			else
			{
				List<ChattingContent> ending5ContentList = new List<ChattingContent>();
				ending5ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_19"), 1));
				ending5ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_20"), 1));
				ending5ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_21"), 1));
				ending5ContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_4_22"), 1));
				yield return StartCoroutine (ChattingControl.me.ChattingList (ending5ContentList, 5));
				TopBarControl.me.HideArrows ();

				PhoneAppControl.me.HookOffButtonEnable ();
				while (GameController.me.IsOnThePhone)
				{
					yield return null;
				}
				GameController.me.UpTouchStack();
				//엔딩 5
				StartCoroutine(GraphicController.me.MainToEnding());
				EndingControl.me.ChangeSprite(5);
				yield return new WaitForSeconds(5f);
				TopBarControl.me.EndingTitleInput ("ENDING 5");
				PlayerPrefs.SetInt ("Fifth", 1);
				CloudControl.me.CloudSave();
				TopBarControl.me.SetDecorations (0);
				yield return new WaitForSeconds(6f);
				StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_1")));
				while (EndingControl.me.IsTyping)
				{
					yield return null;
				}
				yield return new WaitForSeconds(endingInterval);

				StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_2")));
				while (EndingControl.me.IsTyping)
				{
					yield return null;
				}
				yield return new WaitForSeconds(endingInterval);
				StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_3")));
				while (EndingControl.me.IsTyping)
				{
					yield return null;
				}
				yield return new WaitForSeconds(endingInterval);
				StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_4"),0));
			}
			//엔딩 3 or 5
			GameController.me.DownTouchStack();
		}
	}

	/// <summary>
	/// Runs every frame. It starts EndingAll when TerrorEvidence and WhatIsGathering are both 2,
	/// EndingAllFromMan is still 0 and WhatIsPrivatePicPass is non-zero. Setting EndingAllFromMan
	/// to 1 in the same frame makes the condition false from the next frame on, so the save point
	/// and the coroutine are added once until that variable is 0 again.
	/// </summary>
	void Update()
	{
		if (PlayerPrefs.GetInt ("LANGUAGE", 0) == 0 || PlayerPrefs.GetInt ("LANGUAGE", 0) == 1)
		{
			averageInterval = 3f;

		}
		else
		{
			averageInterval = 3f;
		}

		if (PlayerPrefsControl.me.GetVars ("TerrorEvidence") == 2 && PlayerPrefsControl.me.GetVars ("WhatIsGathering") == 2 && PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 0 && PlayerPrefsControl.me.GetVars ("WhatIsPrivatePicPass") != 0)
		{
			SavePointControl.me.SaveList.Add (new TimeLine (me.nameOfMan, me.numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_SAVE_BINCOMING"), 1));
			SavePointControl.me.SaveList.Sort ();
			PlayerPrefsControl.me.SetVars ("EndingAllFromMan", 1);
			StartCoroutine (EndingAll());
		}
	}

	/// <summary>
	/// Ending 4 call. After the gate wait and DeathNum check it runs the four-attempt ladder on
	/// EndingAllFromMan. If Fourth is 0 the call pauses halfway: the player gets touch and the
	/// bottom bar back while the call stays open, and the second half plays only when
	/// WhatIsPrivatePicPass is 2 and the phone screen is live. If Fourth is already 1, a different
	/// single dialogue plays instead.
	/// </summary>
	public IEnumerator EndingAll()
	{
		int tempDeath = GameController.me.DeathNum;
		GameController.me.HeWillCallAgain = true;

		while (HaveToWait)
		{
			yield return null;
		}

		if (tempDeath != GameController.me.DeathNum)
		{
			GameController.me.HeWillCallAgain = false;
			yield break;
		}

		HaveToWait = true;

		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		// Written here as well as in Update, so the first wait of the ladder finds 1 even when
		// EndingAll is started without Update.
		PlayerPrefsControl.me.SetVars ("EndingAllFromMan", 1);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("EndingAllFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("EndingAllFromMan", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 3)
		{
			PlayerPrefsControl.me.SetVars ("EndingAllFromMan", 1);
			MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_MAN_16"), 0);
			GameController.me.HeWillCallAgain = true;
			yield return new WaitForSeconds(10f);

			GameController.me.HeWillCallAgain = false;
			GameController.me.UpTouchStack();
			yield return new WaitForSeconds(2f);
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 3)
		{
			StartCoroutine (Ending0()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("EndingAllFromMan") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			if (PlayerPrefs.GetInt ("Fourth", 0) == 0)
			{
				// ManIsOnThePhoneForEnding 1 marks the paused state. Touch is turned back on
				// directly, and ShowHideOnThePhone is called once here and once again when the
				// call resumes.
				PlayerPrefsControl.me.SetVars ("ManIsOnThePhoneForEnding", 1);
				List<ChattingContent> chattingContentList = new List<ChattingContent>();
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_1"), 1));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_2"), 1));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_3"), 2));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_4"), 1));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_5"), 1));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_6"), 1));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_7"), 1));
				chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_8"), 1));
				yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 0));
				TopBarControl.me.HideArrows ();

				GameController.me.IsTouchAvailable = true;
				TopBarControl.me.ShowHideOnThePhone();
				UnderBarControl.me.ShowBar();
				// Both conditions must hold together: WhatIsPrivatePicPass 2 on another screen
				// does not resume the call until the phone screen is live.
				while (PlayerPrefsControl.me.GetVars ("WhatIsPrivatePicPass") != 2 || GameController.me.liveScreen != GameController.LiveScreen.PHONE)
				{
					yield return null;
				}
				// 2 marks the resumed state; the bar is hidden again before the second half plays.
				PlayerPrefsControl.me.SetVars ("ManIsOnThePhoneForEnding", 2);
				UnderBarControl.me.HideBar();
				TopBarControl.me.ShowHideOnThePhone();
				yield return new WaitForSeconds(1f);

				TopBarControl.me.ShowArrows ();
				List<ChattingContent> resumedCallContentList = new List<ChattingContent>();
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_9"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_10"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_11"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_12"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_13"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_14"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_15"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_16"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_17"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_18"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_19"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_20"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_21"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_22"), 2));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_23"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MORSE_9"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_24"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_25"), 1));
				resumedCallContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_1_26"), 1));
				yield return StartCoroutine (ChattingControl.me.ChattingList (resumedCallContentList, 0));
				TopBarControl.me.HideArrows ();
			}
			else
			{
				List<ChattingContent> fourthSeenContentList = new List<ChattingContent>();
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_1"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_2"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_3"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_4"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_5"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_6"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_7"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_8"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_9"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_10"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_11"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_12"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_13"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_14"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_15"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_16"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_MORSE_9"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_17"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_18"), 2));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_19"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_20"), 1));
				fourthSeenContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_ENDING_FOURTH_21"), 1));
				yield return StartCoroutine (ChattingControl.me.ChattingList (fourthSeenContentList, 0));
				TopBarControl.me.HideArrows ();
				TopBarControl.me.SetDecorations (8);

			}
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			GameController.me.UpTouchStack();

			//엔딩 4
			StartCoroutine(GraphicController.me.MainToEnding());
			EndingControl.me.ChangeSprite(4);
			yield return new WaitForSeconds(5f);
			TopBarControl.me.EndingTitleInput ("ENDING 4");
			// Progress across playthroughs: the first time this ending is reached, Fourth goes
			// from 0 to 1. The next time, with KillDickey still 0, KillDickey goes to 1. At most
			// one of the two writes happens per run, each followed by its own CloudSave, and once
			// both are set nothing is stored.
			if (PlayerPrefs.GetInt ("Fourth", 0) == 0)
			{
				PlayerPrefs.SetInt ("Fourth", 1);
				CloudControl.me.CloudSave();
			}
			else if (PlayerPrefs.GetInt ("Fourth", 0) == 1 && PlayerPrefs.GetInt ("KillDickey", 0) == 0)
			{
				PlayerPrefs.SetInt ("KillDickey", 1);
				CloudControl.me.CloudSave();
			}
			TopBarControl.me.SetDecorations (0);
			yield return new WaitForSeconds(6f);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_1")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);

			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_2")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_1_3"), 4));
			//엔딩 4
			GameController.me.DownTouchStack();
		}
	}

	//Sixth
	public IEnumerator EndingForButton()
	{
		// Ending 6 call with the three-attempt ladder on EndingCallFromManForButton, which must be
		// 1 when it starts. A third refusal starts Ending0ForButton instead of Ending0, so the
		// refused route also ends on ending 6; the answered route plays the dialogue first. Both
		// routes stop RedButtonControl's sound and use sprite 62.
		GameController.me.HeWillCallAgain = true;

		HaveToWait = true;

		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(2f);
		while (GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.HeWillCallAgain = false;
		PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
		GameController.me.DownTouchStack();
		while (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("EndingCallFromManForButton", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton") == 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton") == 3)
		{
			GameController.me.UpTouchStack();
			PlayerPrefsControl.me.SetVars ("EndingCallFromManForButton", 1);
			yield return new WaitForSeconds(2f);
			PhoneAppControl.me.CallIncome(nameOfMan, numberOfMan, 0);
			GameController.me.DownTouchStack();
		}
		while (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton")== 1)
		{
			yield return null;
		}
		if (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton") == 3)
		{
			StartCoroutine (Ending0ForButton()); 
		}
		else if (PlayerPrefsControl.me.GetVars ("EndingCallFromManForButton") == 2)
		{
			yield return new WaitForSeconds(1f);
			ChattingControl.me.PopUpStart ();
			TopBarControl.me.ShowArrows ();
			List<ChattingContent> chattingContentList = new List<ChattingContent>();
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_1"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_2"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_3"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_4"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_5"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_6"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_7"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_8"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_9"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_10"), 2));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_11"), 1));
			chattingContentList.Add (new ChattingContent (I2.Loc.ScriptLocalization.Get ("LB_BART_12"), 1));
			yield return StartCoroutine (ChattingControl.me.ChattingList (chattingContentList, 6));
			TopBarControl.me.HideArrows ();
			PhoneAppControl.me.HookOffButtonEnable ();
			while (GameController.me.IsOnThePhone)
			{
				yield return null;
			}
			GameController.me.UpTouchStack();
			//엔딩 6
			StartCoroutine(GraphicController.me.MainToEnding());
			EndingControl.me.ChangeSprite(62);
			RedButtonControl.me.StopSFX();
			yield return new WaitForSeconds(5f);
			TopBarControl.me.EndingTitleInput ("ENDING 6");
			PlayerPrefs.SetInt ("Sixth", 1);
			CloudControl.me.CloudSave();
			TopBarControl.me.SetDecorations (0);
			yield return new WaitForSeconds(6f);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_1")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);

			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_2")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_3")));
			while (EndingControl.me.IsTyping)
			{
				yield return null;
			}
			yield return new WaitForSeconds(endingInterval);
			StartCoroutine (EndingControl.me.WriteTextLastForRealEnding (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_4")));
			//엔딩 6
			GameController.me.DownTouchStack();
		}
	}

	/// <summary>
	/// Refusal route for EndingForButton. It sends three texts that reuse keys from the answered
	/// dialogue, pauses averageInterval + 2, then waits for touch and for any call to end, as
	/// Ending0 does, before ending 6.
	/// </summary>
	IEnumerator Ending0ForButton()
	{
		HaveToWait = true;

		MessageAppControl.me.ShowTyping (numberOfMan);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_BART_1"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_BART_3"), 0); 
		yield return new WaitForSeconds(averageInterval);
		MessageAppControl.me.MessageReceive (nameOfMan, numberOfMan, I2.Loc.ScriptLocalization.Get ("LB_BART_9"), 0); 
		MessageAppControl.me.OffTyping();
		yield return new WaitForSeconds(averageInterval + 2);

		while (!GameController.me.IsTouchAvailable)
		{
			yield return null;
		}
		while(GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.UpTouchStack();
		//엔딩 6
		StartCoroutine(GraphicController.me.MainToEnding());
		RedButtonControl.me.StopSFX();
		EndingControl.me.ChangeSprite(62);
		yield return new WaitForSeconds(5f);
		TopBarControl.me.EndingTitleInput ("ENDING 6");
		PlayerPrefs.SetInt ("Sixth", 1);
		CloudControl.me.CloudSave();
		TopBarControl.me.SetDecorations (0);
		yield return new WaitForSeconds(6f);
		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_1")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_2")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_3")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteTextLastForRealEnding (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_6_4")));
		//엔딩 6
		GameController.me.DownTouchStack();
	}

	//Seventh
	public IEnumerator EndingForNothing()
	{
		// Ending 7. It takes the gate directly and waits for touch and for any call to end, as
		// Ending0 does. It shows three paragraphs and the final one, then clears the save list and
		// stores EndingForNothing 2. Its closing key is the same one Ending4Follow's ending-5
		// branch uses.
		HaveToWait = true;

		while (!GameController.me.IsTouchAvailable)
		{
			yield return null;
		}
		while(GameController.me.IsOnThePhone)
		{
			yield return null;
		}
		GameController.me.UpTouchStack();
		//엔딩 7
		StartCoroutine(GraphicController.me.MainToEnding());
		EndingControl.me.ChangeSprite(7);
		yield return new WaitForSeconds(5f);
		TopBarControl.me.EndingTitleInput ("ENDING 7");
		PlayerPrefs.SetInt ("Seventh", 1);
		CloudControl.me.CloudSave();
		TopBarControl.me.SetDecorations (0);
		yield return new WaitForSeconds(6f);
		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_NOTHING_1")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_NOTHING_2")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);

		StartCoroutine (EndingControl.me.WriteText (I2.Loc.ScriptLocalization.Get ("LB_ENDING_NOTHING_3")));
		while (EndingControl.me.IsTyping)
		{
			yield return null;
		}
		yield return new WaitForSeconds(endingInterval);
		StartCoroutine (EndingControl.me.WriteTextLast (I2.Loc.ScriptLocalization.Get ("LB_ENDING_END_4_4"),4));
		//엔딩 7
		SavePointControl.me.SaveList.Clear ();
		PlayerPrefsControl.me.SetVars ("EndingForNothing", 2);

		GameController.me.DownTouchStack();
	}
}
