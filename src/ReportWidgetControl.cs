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
	/// isOn is never set true in the shown code, so these guards decide alone whether the touch
	/// stack changes.
	/// </summary>
	public void OffWidget() {
		if (isOn) {
			GameController.me.DownTouchStack();
			ReportCG.alpha = 0f;
			ReportCG.interactable = false;
			ReportCG.blocksRaycasts = false;
		}
	}

	public void OnWidget() {
		if (!isOn) {
			GameController.me.UpTouchStack();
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
