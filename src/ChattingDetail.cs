/*
 * Lays out and animates one chat bubble. ChatDetail sets the text, sizes the bubble from
 * TextMeshPro's line count and preferred width, mirrors it left or right by sender, scrolls the
 * chat to the bottom and starts WriteText to reveal characters one by one. ChatDetailFast does the
 * same layout but shows the text at once. IsTyping stays true from ChatDetail until the reveal
 * ends or StopWritting runs, and ChattingControl polls it to pace a conversation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class ChattingDetail : MonoBehaviour
{
	public TextMeshProUGUI ChatText;
	public Image Line;
	public RectTransform Background;
	public RectTransform TextBackground;

	/// <summary>
	/// Its preferred height sets how much room the bubble takes in the parent grid.
	/// </summary>
	public LayoutElement script;

	RectTransform RT;

	public bool IsTyping;
	
	/// <summary>
	/// Height per text line; bubble height is this times the line count, e.g. 3 lines give 33.
	/// </summary>
	float lineHeight = 11f;

	// Use this for initialization
	void Start()
	{
		ChatText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
	}

	public void ChatDetail(string mContent, int ReceivedOrSent)
	{
		IsTyping = true;

		// Loaded again here because ChatDetail runs right after Instantiate, before Unity has
		// called Start.
		ChatText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		ChatText.text = mContent;
		// Forces the mesh so the line count and preferred width below reflect the new text this
		// frame.
		ChatText.ForceMeshUpdate();
		TMP_TextInfo textInfo = ChatText.GetTextInfo(ChatText.text);
		int lineCount = textInfo.lineCount;
		float preferredWidth = ChatText.GetPreferredValues().x;

		script.preferredHeight =  lineHeight * lineCount;

		// Only single-line bubbles shrink to fit (text width plus 10); wrapped text keeps the
		// prefab's width.
		if(lineCount == 1)
		{
			Background.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferredWidth + 10);
		}

		Background.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lineCount);
		TextBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lineCount);

		// 1 puts the bubble on the left at full opacity; any other value mirrors the tail line and
		// pivot to the right at half opacity.
		if (ReceivedOrSent == 1)
		{
			ChatText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-9f, 0f);
			ChatText.alignment = TextAlignmentOptions.MidlineLeft;
			ChatText.color = new Color(1f, 1f, 1f, 1f);
			Line.transform.localScale = new Vector3(1f, 1f, 1f);
			Background.pivot = new Vector2(0, 0.5f);
			Background.anchoredPosition = new Vector2(-66.5f, 0f);
		}
		else
		{
			ChatText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(9f, 0f);
			ChatText.alignment = TextAlignmentOptions.MidlineRight;
			ChatText.color = new Color(1f, 1f, 1f, 0.5f);
			Line.transform.localScale = new Vector3(-1f, 1f, 1f);
			Background.pivot = new Vector2(1, 0.5f);
			Background.anchoredPosition = new Vector2(66.5f, 0f);
		}

		ChattingControl.me.ScrollDownToBottom();

		StartCoroutine(WriteText());
	}

	public void ChatDetailFast(string mContent, int ReceivedOrSent)
	{
		// Stops any reveal left from an earlier call and shows all characters.
		StopWritting();

		ChatText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		ChatText.text = mContent;
		ChatText.ForceMeshUpdate();
		TMP_TextInfo textInfo = ChatText.GetTextInfo(ChatText.text);
		int lineCount = textInfo.lineCount;
		float preferredWidth = ChatText.GetPreferredValues().x;

		script.preferredHeight = lineHeight * lineCount;

		if (lineCount == 1)
		{
			Background.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preferredWidth + 10);
		}

		Background.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lineCount);
		TextBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineHeight * lineCount);

		if (ReceivedOrSent == 1)
		{
			ChatText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-9f, 0f);
			ChatText.alignment = TextAlignmentOptions.MidlineLeft;
			ChatText.color = new Color(1f, 1f, 1f, 1f);
			Line.transform.localScale = new Vector3(1f, 1f, 1f);
			Background.pivot = new Vector2(0, 0.5f);
			Background.anchoredPosition = new Vector2(-66.5f, 0f);
		}
		else
		{
			ChatText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(9f, 0f);
			ChatText.alignment = TextAlignmentOptions.MidlineRight;
			ChatText.color = new Color(1f, 1f, 1f, 0.5f);
			Line.transform.localScale = new Vector3(-1f, 1f, 1f);
			Background.pivot = new Vector2(1, 0.5f);
			Background.anchoredPosition = new Vector2(66.5f, 0f);
		}

		ChattingControl.me.ScrollDownToBottom();
	}


	IEnumerator WriteText()
	{
		ChatText.maxVisibleCharacters = 0;
		ChatText.ForceMeshUpdate();

		TMP_TextInfo textInfo = ChatText.textInfo;

		int totalVisibleCharacters = textInfo.characterCount;
		int counter = 0;
		int visibleCount = 0;

		while (true)
		{
			// The counter never passes the total before the break, so the modulo leaves it
			// unchanged; with empty text the total is 0 and the loop ends at once.
			visibleCount = counter % (totalVisibleCharacters + 1);
			ChatText.maxVisibleCharacters = visibleCount;

			if (visibleCount >= totalVisibleCharacters)
			{
				IsTyping = false;
				break;
			}

			counter += 1;

			// About one character per 0.01 seconds, though each wait lasts at least one frame.
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void StopWritting()
	{
		StopAllCoroutines();
		IsTyping = false;
		// Raises the cap to 10000 so every character up to that count is visible.
		ChatText.maxVisibleCharacters = 10000;
	}
}
