/*
 * Fires onLongPress, which calls AchievementControl.OnWidget with num, once per press after the
 * pointer stays down on this object longer than durationThreshold. Presses count only while two
 * PlayerPrefsControl vars hold 2 and 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LongPressEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
	
	bool isPointerDown;
	bool longPressTriggered;
	float timePressStarted;
	[Tooltip("How long must pointer be down on this object to trigger a long press")]
	public float durationThreshold = 1.0f;
	public UnityEvent onLongPress = new UnityEvent();
	public int num;
 
	void Start() {
		onLongPress.AddListener(() => AchievementControl.me.OnWidget(num));
	}
	void Update() {
		// Lifting or leaving clears isPointerDown. longPressTriggered stops a second firing within
		// the same press until the next pointer-down resets it.
		if (PlayerPrefsControl.me.GetVars("SMSAfterLawDown") == 2 && PlayerPrefsControl.me.GetVars("TerrorEvidence") == 1)
			if (isPointerDown && !longPressTriggered && Time.time - timePressStarted > durationThreshold) {
			longPressTriggered = true;
			onLongPress.Invoke();
		}
	}
 
	public void OnPointerDown(PointerEventData eventData) {
		timePressStarted = Time.time;
		isPointerDown = true;
		longPressTriggered = false;
	}
	public void OnPointerUp(PointerEventData eventData) {
		isPointerDown = false;
	}
	public void OnPointerExit(PointerEventData eventData) {
		isPointerDown = false;
	}
}
