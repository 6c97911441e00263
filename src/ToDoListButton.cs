/*
 * Draws one title row in the to-do list from the counts ListUp fills in, and opens the detail
 * panel only for titles that have more than one task.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ToDoListButton : MonoBehaviour
{
	public TextMeshProUGUI Title;

	public TextMeshProUGUI Info;

	public Image ButtonImage;

	public int ButtonIndex;

	public int ComponentNum;

	public int AchievedNum;

	public string Name;

	private void Start()
	{
		Title.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
	}

	public void ToDoApply()
	{
		Title.text = Name;
		// Equal counts mean every task under this title is done, so the row is greyed and shows
		// the done label.
		if (AchievedNum == ComponentNum)
		{
			ButtonImage.color = new Color(0f, 0f, 0f, 1f);
			Title.color = new Color(1f, 1f, 1f, 0.5f);
			Info.text = ScriptLocalization.Get("LB_STORE_DONE");
			Info.color = new Color(1f, 1f, 1f, 0.5f);
		}
		else
		{
			// Green is 56/255 plus 10/255 per row, so row 0 gives 56/255 and row 2 gives 76/255.
			ButtonImage.color = new Color(0.90588236f, (ButtonIndex * 10f + 56f) / 255f, 0.003921569f, 1f);
			Title.color = new Color(1f, 1f, 1f, 1f);
			// A single-task title shows no count, and ButtonClicked ignores it too.
			if (ComponentNum <= 1)
			{
				Info.text = string.Empty;
			}
			else
			{
				Info.text = AchievedNum + "/" + ComponentNum;
			}
			Info.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	public void ButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && ComponentNum > 1)
		{
			// Cleared at once so a second tap is ignored before the slide coroutine raises the
			// touch stack; the detail rows are filled while the slide plays.
			GameController.me.IsTouchAvailable = false;
			ToDoAppControl.me.ListToDetail();
			ToDoAppControl.me.DetailListUp(Name);
		}
	}
}
