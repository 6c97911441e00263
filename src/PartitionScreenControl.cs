/*
 * Runs a chat-style screen that stacks message bubbles, pill buttons and input boxes inside one
 * grid. Awake publishes the instance as me. Start creates the two tracking lists, so the spawn
 * methods need Start to have run first. Spawned bubbles and pills go into madeList and input boxes
 * into madeInputList, so ResetAllPrepabs can destroy all of them; PopUpStop hides the CanvasGroup
 * and then calls it. ChattingList is a coroutine that reveals lines one at a time with typing
 * sound and timed pauses, unless the top bar's skip option is chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartitionScreenControl : MonoBehaviour
{
	public static PartitionScreenControl me;
	public CanvasGroup AppCV;
	public GameObject ButtonPrefab;
	public GameObject InputPrefab;
	public GameObject PillPrefab;
	public GameObject PillPrefabForFest;
	public GameObject ParentGrid;
	public UnityEngine.UI.ScrollRect SR;
	List<GameObject> madeList;
	List<GameObject> madeInputList;
	bool isOn;
	public AudioSource source;
	public AudioClip TypingClip;
	public AudioClip KnockClip;
	/// <summary>
	/// In seconds. A line's pause is this plus its length divided by 35: a 70-character line waits
	/// 1.5 + 2 = 3.5 s.
	/// </summary>
	float averageInterval = 1.5f;


	void Awake()
	{
		me = this;
	}
	// Use this for initialization
	void Start()
	{
		madeList = new List<GameObject>();
		madeInputList = new List<GameObject>();
	}

	public void ShowInputPrefab()
	{
		GameObject inputBox = Instantiate(InputPrefab);

		madeInputList.Add(inputBox);

		inputBox.transform.SetParent(ParentGrid.transform);
		inputBox.transform.localScale = new Vector3(1, 1, 1);
		inputBox.GetComponent<PartitionButton>().ActivateInput();
		ScrollDownToBottom();

	}

	public void ShowPillButton()
	{
		GameObject pill = Instantiate(PillPrefab);

		madeList.Add(pill);

		pill.transform.SetParent(ParentGrid.transform);
		pill.transform.localScale = new Vector3(1, 1, 1);
		pill.GetComponent<PartitionButton>().ShowPill();

	}

	public void ShowPillButtonForFest()
	{
		GameObject pill = Instantiate(PillPrefabForFest);

		madeList.Add(pill);

		pill.transform.SetParent(ParentGrid.transform);
		pill.transform.localScale = new Vector3(1, 1, 1);
		pill.GetComponent<PartitionButton>().ShowPill();

	}

	public void Chatting(string mContent, int ReceivedOrSent)
	{
		// Every tracked object is told to stop writing before the new bubble appears, pills
		// included, since they share madeList.
		foreach (GameObject a in madeList)
		{
			a.GetComponent<PartitionButton>().StopWritting();
		}
		GameObject bubble = Instantiate(ButtonPrefab);
		madeList.Add(bubble);
		bubble.transform.SetParent(ParentGrid.transform);
		bubble.transform.localScale = new Vector3(1, 1, 1);
		bubble.GetComponent<PartitionButton>().ChatDetail(mContent, ReceivedOrSent);
	}

	/// <summary>
	/// Must be run through StartCoroutine. Each line's skip-or-animate mode is read anew, so
	/// skipping partway through speeds up only the remaining lines.
	/// </summary>
	public IEnumerator ChattingList(List<PartitionContent> lines)
	{
		for (int i = 0; i < lines.Count; i++)
		{
			GameObject chatButton = Instantiate(ButtonPrefab);
			madeList.Add(chatButton);

			chatButton.transform.SetParent(ParentGrid.transform);
			chatButton.transform.localScale = new Vector3(1, 1, 1);
			if (TopBarControl.me.SkipButtonChosen)
			{
				chatButton.GetComponent<PartitionButton>().ChatDetailFast(lines[i].Content, lines[i].ReceivedSent);
				// Even a zero-second wait yields, so skipped lines still appear across frames
				// instead of all at once.
				yield return new WaitForSeconds(0f);
			}
			else
			{
				PlaySFX();
				chatButton.GetComponent<PartitionButton>().ChatDetail(lines[i].Content, lines[i].ReceivedSent);
				// Polls once per frame until the bubble finishes typing, then stops the typing
				// sound before the pause.
				while (chatButton.GetComponent<PartitionButton>().IsTyping)
				{
					yield return null;
				}
				source.Stop();
				yield return new WaitForSeconds(averageInterval + (lines[i].Content.Length / 35f));

			}
			// The knock sounds once, after the third line, in both branches, and only while
			// PartitionInit is 1.
			if (PlayerPrefsControl.me.GetVars("PartitionInit") == 1 && i == 2)
			{
				PlayKnockSFX();
			}
		}

	}

	public void ScrollDownToBottom()
	{
		// Forcing a canvas update first lets the layout include the newly added box, so scrolling
		// to position (0, 0) reaches the real bottom.
		Canvas.ForceUpdateCanvases();
		this.SR.normalizedPosition = new Vector2(0, 0);
	}
	public void ResetAllPrepabs()
	{
		for (int i = 0; i < madeList.Count; i++)
		{
			Destroy(madeList[i]);
		}
		// Clearing after destroying keeps the list from holding destroyed objects that later loops
		// would access.
		madeList.Clear();

		for (int i = 0; i < madeInputList.Count; i++)
		{
			Destroy(madeInputList[i]);
		}
		madeInputList.Clear();

	}

	public void PopUpStart()
	{
		isOn = true;
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
		AppCV.alpha = 1f;
	}
	public void PopUpStop()
	{
		isOn = false;
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
		AppCV.alpha = 0;
		// Hiding also destroys every spawned item, so the next session starts with an empty grid.
		ResetAllPrepabs();
	}



	void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	public void PlaySFX()
	{
		//Different text SFX play here.
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			source.PlayOneShot(TypingClip, 1f);
		}

	}

	public void PlayKnockSFX()
	{
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			source.PlayOneShot(KnockClip, 1f);
		}
	}
}
