/*
 * Plays scripted chat conversations as a list of bubble prefabs under ParentGrid, each typed out
 * by its ChattingDetail component. ChattingList is a coroutine that, for each line, picks a sound
 * by event number and line index, waits for typing to finish, then pauses for a delay based on
 * length. When the top bar's skip option is on, it places bubbles at once instead. Every created
 * bubble goes into madeList so ResetAllPrepabs can destroy it. ChattingForSeconds shows a single
 * bubble as a five second popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

/// <summary>
/// One line of a scripted chat; ReceivedSent 1 selects the left-aligned, fully opaque layout in
/// ChattingDetail, and any other value selects the right-aligned, half-transparent one.
/// </summary>
public class ChattingContent
{
	public string Content;
	public int ReceivedSent;

	public ChattingContent(string newContent, int newRS)
	{
		Content = newContent;
		ReceivedSent = newRS;
	}
}

public class ChattingControl : MonoBehaviour
{
	public static ChattingControl me;

	public CanvasGroup AppCV;
	public GameObject ButtonPrefab;
	public GameObject InfoButtonPrefab;

	public GameObject ParentGrid;
	public ScrollRect SR;

	List<GameObject> madeList;

	bool isOn;

	float averageInterval = 1.5f;

	public AudioClip TextSound;
	public AudioClip DeveloperVoice;

	public AudioClip SirenSound;
	public AudioClip GunSound;

	public AudioSource source;
	public AudioSource sourceFor0987;

	// Use this for initialization
	void Awake()
	{
		me = this;
	}
	void Start()
	{
		madeList = new List<GameObject>();
	}

	public void Chatting(string mContent, int ReceivedOrSent)
	{
		// Earlier bubbles finish instantly, so only the new one animates.
		foreach (GameObject gb in madeList)
		{
			gb.GetComponent<ChattingDetail>().StopWritting();
		}

		GameObject bubble = Instantiate(ButtonPrefab);
		madeList.Add(bubble);
		bubble.transform.SetParent(ParentGrid.transform);
		bubble.transform.localScale = new Vector3(1f, 1f, 1f);
		bubble.GetComponent<ChattingDetail>().ChatDetail(mContent, ReceivedOrSent);
	}


	/// <summary>
	/// Must run as a coroutine; eventInt picks the scripted sounds and timing extras, and 0 uses
	/// only the default text sound.
	/// </summary>
	public IEnumerator ChattingList(List<ChattingContent> lines, int eventInt = 0)
	{
		if (eventInt == 1) PhoneAppControl.me.PlayNoiseSFX();

		for (int i = 0; i < lines.Count; i++)
		{
			GameObject bubble = Instantiate(ButtonPrefab);
			madeList.Add(bubble);
			bubble.transform.SetParent(ParentGrid.transform);
			bubble.transform.localScale = new Vector3(1f, 1f, 1f);

			// Checked on every line, so turning skip on mid-conversation places the remaining
			// lines instantly.
			if (TopBarControl.me.SkipButtonChosen)
			{
				bubble.GetComponent<ChattingDetail>().ChatDetailFast(lines[i].Content, lines[i].ReceivedSent);
				// A zero-second wait still yields, spreading the bubbles over successive frames.
				yield return new WaitForSeconds(0f);

			}
			else
			{
				//Grouch
				if (eventInt == 6 && (i == 5 || i == 7 || i == 10 || i == 11))
				{
					PlaySFXFart();
				}
				//Model&Summer
				else if (eventInt == 5 && (i == 0 || i == 2))
				{
					if (i == 0)
					{
						PlaySFXSiren();
					}
					else if (i == 2)
					{
						PlaySFXGun();
					}
				}
				//fourtytwo
				else if (eventInt == 7664 && i == 0)
				{
					PlayVoice();
				}
				else
				{
					PlaySFX();
				}

				bubble.GetComponent<ChattingDetail>().ChatDetail(lines[i].Content, lines[i].ReceivedSent);
				// Polls once per frame until the bubble's reveal coroutine clears IsTyping.
				while (bubble.GetComponent<ChattingDetail>().IsTyping)
				{
					yield return null;
				}

				if (eventInt == 7664)
				{
					if (i == 0)
					{
						yield return new WaitForSeconds(65f);
					}
				}

				// Only mutes the looping text sound; the next PlaySFX or fart restores the volume and
				// source.Stop ends it after the last line.
				StopSFX();

				// Longer lines get longer pauses: a 70 character line waits 1.5 + 70 / 35 = 3.5
				// seconds.
				float timeForTexts = lines[i].Content.Length / 35f;
				Debug.Log(averageInterval + timeForTexts);
				yield return new WaitForSeconds(averageInterval + timeForTexts);

				if (eventInt == 1)
				{
					yield return new WaitForSeconds(1f);

					// The ninth line enables the red button and then holds four more seconds; in
					// skip mode the same enable happens after the loop instead.
					if (i == 8)
					{
						RedButtonControl.me.EnableRedButton();
						yield return new WaitForSeconds(4f);
					}
				}

				if (eventInt == 5)
				{
					if (i == 0 || i == 2)
					{
						yield return new WaitForSeconds(1.5f);
					}
				}
			}
		}

		source.Stop();

		// ResetSFX is skipped while the saved ManIsOnThePhoneForEnding variable equals 1;
		// PopUpStop applies the same test before destroying bubbles.
		if (PlayerPrefsControl.me.GetVars("ManIsOnThePhoneForEnding") != 1)
		{
			PhoneAppControl.me.ResetSFX();
		}


		if (eventInt == 1 && TopBarControl.me.SkipButtonChosen)
		{
			RedButtonControl.me.EnableRedButton();
		}
	}

	public void InfoWaiting()
	{
		GameObject infoBubble = Instantiate(InfoButtonPrefab);
		madeList.Add(infoBubble);
		infoBubble.transform.SetParent(ParentGrid.transform);
		infoBubble.transform.localScale = new Vector3(1f, 1f, 1f);
		ScrollDownToBottom();
	}

	public void ScrollDownToBottom()
	{
		// Forces layout first so the scroll rect sees the new bubble's size before jumping to the
		// bottom.
		Canvas.ForceUpdateCanvases();
		SR.normalizedPosition = new Vector2(0, 0);
	}

	public void ResetAllPrepabs()
	{
		for (int i = 0; i < madeList.Count; i++)
		{
			Destroy(madeList[i]);
		}

		madeList.Clear();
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
		AppCV.alpha = 0f;

		if (PlayerPrefsControl.me.GetVars("ManIsOnThePhoneForEnding") != 1)
		{
			ResetAllPrepabs();
		}
	}

	void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	public void ChattingForSeconds(string mContent, int ReceivedOrSent)
	{
		// Stops every coroutine on this component, including an earlier popup's timer, so a new
		// message restarts the five second count.
		StopAllCoroutines();
		StartCoroutine(ChattingForSecondsIE(mContent, ReceivedOrSent));
	}
	IEnumerator ChattingForSecondsIE(string mContent, int ReceivedOrSent)
	{
		PopUpStart();

		// Raycasts are turned off again after PopUpStart so the popup does not take taps.
		AppCV.blocksRaycasts = false;

		Chatting(mContent, ReceivedOrSent);

		yield return new WaitForSeconds(5f);

		PopUpStop();
	}

	void PlaySFX()
	{
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			source.clip = TextSound;
			source.volume = 0.1f;
			source.loop = true;
			source.Play();
		}
	}
	/// <summary>
	/// Unlike the other sounds, this plays regardless of the SFX setting and replaces the looping
	/// text sound on the same source.
	/// </summary>
	void PlayVoice()
	{
		source.clip = DeveloperVoice;
		source.volume = 0.5f;
		source.loop = false;
		source.Play();
	}

	void PlaySFXSiren()
	{
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			// Played on the second source, so StopSFX muting and source.Stop leave it untouched.
			sourceFor0987.PlayOneShot(SirenSound, 0.5f);
		}
	}

	void PlaySFXGun()
	{
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			sourceFor0987.PlayOneShot(GunSound, 0.5f);
		}
	}

	void StopSFX()
	{
		source.volume = 0f;
	}

	void PlaySFXFart()
	{
		if (PlayerPrefsControl.me.GetVars("SFX") == 1)
		{
			// Random.Range with int bounds excludes the upper bound, so every FartClip index can
			// be picked.
			int sfxNum = Random.Range(0, RedButtonControl.me.FartClip.Length);

			// A one-shot is scaled by the source volume, which StopSFX left at 0.
			source.volume = 1f;
			source.PlayOneShot(RedButtonControl.me.FartClip[sfxNum], 1f);
		}
	}
}
