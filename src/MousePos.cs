/*
 * Converts each pointer press into local coordinates of the "OX" object and stores them in
 * AchievementControl.PosOfTouch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MousePos : MonoBehaviour, IPointerDownHandler 
{
	private Vector2 localCursor;

    public void OnPointerDown(PointerEventData ped)
    {
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(GameObject.Find("OX").GetComponent<RectTransform>(), ped.position, ped.pressEventCamera, out localCursor)) return;
        AchievementControl.me.PosOfTouch = localCursor;
    }
}
