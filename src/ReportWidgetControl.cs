using UnityEngine;

/// <summary>
/// Singleton report popup placed at the last touch point and gated through the game's touch stack.
/// </summary>
public class ReportWidgetControl : MonoBehaviour {

	public static ReportWidgetControl me;
	[HideInInspector]
	public Vector2 PosOfTouch;
	public CanvasGroup ReportCG;
	bool isOn;

	void Awake() {
		me = this;
	}

	void Start() {
		ReportCG.alpha = 0f;
		ReportCG.interactable = false;
		ReportCG.blocksRaycasts = false;
		isOn = false;
	}

	/// <summary>
	/// isOn keeps the touch stack balanced: each shown widget raises it once and its hiding lowers it.
	/// </summary>
	public void OffWidget() {
		if (isOn) {
			GameController.me.DownTouchStack();
			isOn = false;
			ReportCG.alpha = 0f;
			ReportCG.interactable = false;
			ReportCG.blocksRaycasts = false;
		}
	}

	public void OnWidget() {
		if (!isOn) {
			GameController.me.UpTouchStack();
			isOn = true;
			// Placed 2 units above the stored touch point.
			ReportCG.gameObject.transform.localPosition = new Vector2(PosOfTouch.x, PosOfTouch.y + 2f);
			ReportCG.alpha = 1f;
			ReportCG.interactable = true;
			ReportCG.blocksRaycasts = true;
		}
	}

	public void ReportButtonClicked() {

	}
}
