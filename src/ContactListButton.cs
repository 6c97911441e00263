/*
 * One row of the contact list, filled by ContactListControl through SendMessage on ContactsDetail.
 * Its buttons use the row's stored name and number: the row itself reports an achievement id
 * chosen by the number, the call button asks PhoneAppControl to dial, and the text button switches
 * to the message app and opens that contact's thread.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class ContactListButton : MonoBehaviour
{
	public TextMeshProUGUI NameText;
	public TextMeshProUGUI NumberText;

	string nameForNotiBooting;
	string numberForNotiBooting;

	public void ContactsDetail(Contact contact)
	{
		nameForNotiBooting = contact.Name;
		numberForNotiBooting = contact.PhoneNum;
		NameText.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
		NameText.text = contact.Name;
		NumberText.text = contact.PhoneNum;
	}

	public void ButtonClicked()
	{
		if (GameController.me.IsTouchAvailable)
		{
			// Numbers matching EventController_LB's stored ones select ids 3, 4 or 5; any other
			// number passes 0.
			if (NumberText.text == EventController_LB.me.numberOfMother)
			{
				AchievementControl.me.AchievedOrNot(3, false);
			}
			else if (NumberText.text == EventController_LB.me.numberOfFather)
			{
				AchievementControl.me.AchievedOrNot(4, false);
			}
			else if (NumberText.text == EventController_LB.me.numberOfMarge)
			{
				AchievementControl.me.AchievedOrNot(5, false);
			}
			else
			{
				AchievementControl.me.AchievedOrNot(0, false);
			}
		}
	}
	public void CallButtonClicked()
	{
		// Calls are refused while HeWillCallAgain is true.
		if (GameController.me.IsTouchAvailable && GameController.me.HeWillCallAgain == false)
		{
			PhoneAppControl.me.CallFromContact(NameText.text, NumberText.text);
		}
	}

	public void TextButtonClicked()
	{
		if (GameController.me.IsTouchAvailable)
		{
			GraphicController.me.StopCurrentApp();
			GraphicController.me.StartApps(CURRENT_MENU_SELECTION.MESSAGE);

			// For numberOfMeredith the message app opens without jumping to a conversation.
			if (numberForNotiBooting != EventController_LB.me.numberOfMeredith)
			{
				MessageAppControl.me.ToDetailFromNoti(nameForNotiBooting, numberForNotiBooting);
			}
		}
	}

}
