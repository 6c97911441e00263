/*
 * Fills and handles one row of the conversation list. MessageInfo shows a short name, the content,
 * and a time or date, and a tap opens that number's thread.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class MessageListButton : MonoBehaviour
{
	public MessageHistory MessageBrief;
	public TextMeshProUGUI Name;
	public TextMeshProUGUI Content;
	public TextMeshProUGUI Date;

	void Start ()
	{
		// The font asset name comes from localization and is loaded from Resources.
		Name.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		Content.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
	}
	
	public void MessageInfo(MessageHistory other)
	{
		MessageBrief = other;

		// With no name, the row shows the number in an inline pixel font at size 8; named rows use
		// size 6.
		if (other.Name == string.Empty)
		{
			Name.text = "<font=\"Pixel Millennium SDF\">" + other.Number;
			Name.fontSize = 8f;
		}
		else
		{
			if (other.Name == EventController_LB.me.nameOfTeacher)
			{
				Name.text = ScriptLocalization.Get("LB_NAME_OF_TEACHER_SHORT");
			}

			else
			{
				string whiteSpace = " ";
				string middleDot = "・";
				string middleDot2 = "·";

				// Cuts the name at the first '・', else the first '·', else the first space,
				// checked in that order. For example, "ab cd" shows "ab".
				if (other.Name.Contains(middleDot))
				{
					Name.text = other.Name.Substring(0, other.Name.IndexOf(middleDot));
				}
				else if(other.Name.Contains(middleDot2))
				{
					Name.text = other.Name.Substring(0, other.Name.IndexOf(middleDot2));
				}
				else if (other.Name.Contains(whiteSpace))
				{
					Name.text = other.Name.Substring(0, other.Name.IndexOf(whiteSpace));
				}
				else
				{
					Name.text = other.Name;
				}
			}
            Name.fontSize = 6f;
        }

        // Days counts whole 24-hour spans, so a message under 24 hours old shows its time even if
        // it is from the previous calendar day.
        if ((ClockController.me.GetDateTime() - other.MessageDate).Days == 0)
		{
			Date.text = other.MessageDate.ToShortTimeString();
		}
		else
		{
			Date.text = other.MessageDate.ToString("yyyy-MM-dd");
		}
		Content.text = other.Content;
	}

	public void ButtonClicked()
	{
		if (GameController.me.IsTouchAvailable)
		{
			// DetailListUp runs first, so detailListUpDone already reflects this thread when the
			// slide coroutine checks it.
			MessageAppControl.me.DetailListUp(MessageBrief.Number);
			MessageAppControl.me.ListToDetail();
			if (MessageBrief.Name == string.Empty)
			{
				UnderBarControl.me.UpdateNameForMessage(MessageBrief.Number, 0);
			}
			else
			{
				UnderBarControl.me.UpdateNameForMessage(MessageBrief.Name.ToUpper(), 0);
			}
		}
	}
}
