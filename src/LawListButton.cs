/*
 * One row in the law list, holding a Laws entry. On touch it passes the entry to LawPadControl,
 * which restores every row, and then dims itself, so only the latest row stays marked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LawListButton : MonoBehaviour {

	public int EventNum;
	public Button ThisButton;
	public TextMeshProUGUI LawNumberText;
	Laws Content;

	public void SetButton(Laws law) {
		EventNum = law.IntForEvent;
		LawNumberText.text = law.LawNum;
		Content = law;
	}

	public void LawNumClicked() {
		if (GameController.me.IsTouchAvailable) {
			LawPadControl.me.ChangeText(Content);
			LawNumberText.alpha = 0.5f;
			ThisButton.image.CrossFadeAlpha(0f, 0.1f, false);
		}
	}
	public void ResetList() {
		ThisButton.image.CrossFadeAlpha(1f, 0.1f, false);
		LawNumberText.alpha = 1f;
	}
}
