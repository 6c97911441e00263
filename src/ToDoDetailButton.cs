/*
 * Draws one task row in the detail panel: certain unachieved tasks show "?" instead of their text,
 * achieved rows are greyed with a done label, and open rows are tinted by their position.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ToDoDetailButton : MonoBehaviour
{
	public TextMeshProUGUI Title;

	public TextMeshProUGUI Info;

	public Image ButtonImage;

	public int ButtonIndex;

	private void Start()
	{
		Title.font = Resources.Load<TMP_FontAsset>(ScriptLocalization.Get("TMP_FONT"));
	}

	public void ToDoDetailApply(ToDo mToDo)
	{
		// With the stored value at 0 only indices 8, 10, 11, 13, 14 and 15 are hidden; otherwise
		// every unachieved index from 7 to 15 is.
		if (PlayerPrefs.GetInt("Fourth", 0) == 0)
		{
			if (!mToDo.IsAchieved && (mToDo.ToDoIndex == 8 || mToDo.ToDoIndex == 10 || mToDo.ToDoIndex == 11 || mToDo.ToDoIndex == 13 || mToDo.ToDoIndex == 14 || mToDo.ToDoIndex == 15))
			{
				Title.text = "?";
			}
			else
			{
				Title.text = mToDo.Content;
			}
		}
		else if (!mToDo.IsAchieved && mToDo.ToDoIndex >= 7 && mToDo.ToDoIndex <= 15)
		{
			Title.text = "?";
		}
		else
		{
			Title.text = mToDo.Content;
		}
		if (mToDo.IsAchieved)
		{
			ButtonImage.color = new Color(0f, 0f, 0f, 1f);
			Title.color = new Color(1f, 1f, 1f, 0.5f);
			Info.text = ScriptLocalization.Get("LB_STORE_DONE");
			Info.color = new Color(1f, 1f, 1f, 0.5f);
		}
		else
		{
			// The green channel rises 10/255 per row: row 0 gives 127/255, row 3 gives 157/255.
			ButtonImage.color = new Color(0.05882353f, (ButtonIndex * 10f + 127f) / 255f, 1f, 1f);
			Title.color = new Color(1f, 1f, 1f, 1f);
			Info.text = string.Empty;
			Info.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	public void ButtonClicked(GameObject other)
	{
	}
}
