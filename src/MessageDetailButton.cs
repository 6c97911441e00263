/*
 * Lays out one message bubble in a thread. MessageAppControl sets TS and ThisIsTheLastOne and then
 * sends MessageDetail. MessageDetail sets the text, adds a date header when TS.Days is not zero,
 * sizes the row from the rendered line count, and mirrors the bubble for sent messages. The row
 * flagged last sets MessageAppControl.detailListUpDone, which releases the slide into the thread.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using I2.Loc;

public class MessageDetailButton : MonoBehaviour
{
	public TextMeshProUGUI DateText;
	/// <summary>
	/// Gap since the previous message in the thread. Only its Days part is read, as the flag for
	/// the date header.
	/// </summary>
	public System.TimeSpan TS;
	public Image Line1;
	public Image Line2;
	public Image Line3;
	public TextMeshProUGUI Content;
	public TextMeshProUGUI TimeText;
	public LayoutElement script;
	/// <summary>
	/// Set true by MessageAppControl on the thread's final row before filling.
	/// </summary>
	public bool ThisIsTheLastOne;

	private RectTransform RT;
	private int intForEvent;
	/// <summary>
	/// Row height added for each rendered text line.
	/// </summary>
	private float lineHeight = 10f;

	void Start ()
	{
		Content.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
	}
	
	public void MessageDetail(MessageHistory other)
	{
		Content.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		Content.text = other.Content;
		TimeText.text = other.MessageDate.ToString("HH:mm");

		// A date header adds 9 to the row height; without one, the header space collapses to 0.
		if (TS.Days != 0)
		{
			DateText.text = other.MessageDate.ToString("yyyy-MM-dd");
			script.preferredHeight = 9f;
		}
		else
		{
			DateText.text = string.Empty;
			script.preferredHeight = 0f;
		}
		// Forces a mesh update so lineCount and preferred width reflect the new text before they
		// are read.
		Content.ForceMeshUpdate();
		TMP_TextInfo ti = Content.GetTextInfo(Content.text);
		int currentLineCount = ti.lineCount;
		float preferredWidth = Content.GetPreferredValues().x;

		// Example: a two-line message that starts a new day gives 9 + 10 × 2 = 29.
		script.preferredHeight = script.preferredHeight + (lineHeight * currentLineCount);

		
		// Three bubble images cover one, two, and three or more lines; only one of them is
		// enabled.
		if (currentLineCount == 1)
		{
			Line1.enabled = true;
			Line2.enabled = false;
			Line3.enabled = false;
		}
		else if (currentLineCount == 2)
		{
			Line1.enabled = false;
			Line2.enabled = true;
			Line3.enabled = false;
		}
		else 
		{
			Line1.enabled = false;
			Line2.enabled = false;
			Line3.enabled = true;
		}

		RectTransform contentRect = Content.gameObject.GetComponent<RectTransform>();
		contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 9f * currentLineCount);


		//received message
		if (other.ReceivedSent == 1)
		{
			Content.alignment = TextAlignmentOptions.MidlineLeft;
			contentRect.anchoredPosition = new Vector2(-9f, 0f);

			if (currentLineCount == 1)
			{
				// One-line bubbles place the time next to the text's actual width. For example, a
				// preferredWidth of 45 gives x = 65 − 60 + 5 = 10. Longer messages use a fixed 65.
				TimeText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(65f - (105f - preferredWidth) + 5f, -0.5f);
			}
			else
			{
				TimeText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(65f, -0.5f);
			}

			Content.color = new Color(1f, 1f, 1f, 1f);			
			Line1.color = new Color(1f, 1f, 1f, 1f);
			Line2.color = new Color(1f, 1f, 1f, 1f);
			Line3.color = new Color(1f, 1f, 1f, 1f);

			Line1.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(9f, 0f);
			Line2.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(9f, 0f);
			Line3.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(9f, 0f);

			Line1.transform.localScale = new Vector3(1f, 1f, 1f);
			Line2.transform.localScale = new Vector3(1f, 1f, 1f);
			Line3.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		//sent message
		else
		{
			// Sent messages mirror the received layout: right-aligned, half alpha, the bubble
			// flipped by a negative x scale, and the time offsets negated.
			Content.alignment = TextAlignmentOptions.MidlineRight;
			contentRect.anchoredPosition = new Vector2(9f, 0f);

			if (currentLineCount == 1)
			{
				TimeText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-65f + (105f - preferredWidth) - 5f, -0.5f);
			}
			else
			{
				TimeText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-65f, -0.5f);
			}

			Content.color = new Color(1f, 1f, 1f, 0.5f);
			Line1.color = new Color(1f, 1f, 1f, 0.5f);
			Line2.color = new Color(1f, 1f, 1f, 0.5f);
			Line3.color = new Color(1f, 1f, 1f, 0.5f);

			Line1.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-9f, 0f);
			Line2.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-9f, 0f);
			Line3.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-9f, 0f);

			Line1.transform.localScale = new Vector3(-1f, 1f, 1f);
			Line2.transform.localScale = new Vector3(-1f, 1f, 1f);
			Line3.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		intForEvent = other.IntForEvent;
		// The event number also goes to the long-press trigger, and is kept for ButtonClicked.
		gameObject.GetComponent<LongPressEventTrigger>().num = other.IntForEvent;
		// Every filled row snaps the scroll view to the bottom.
		MessageAppControl.me.ScrollDownToBottom();

		if (ThisIsTheLastOne)
		{
			MessageAppControl.me.detailListUpDone = true;
		}
	}

	public void ButtonClicked() {
		if (GameController.me.IsTouchAvailable)
		{
			// Passes the event number, with false, to AchievementControl, only while touch is
			// available.
			AchievementControl.me.AchievedOrNot(intForEvent, false);
		}
	}
}
