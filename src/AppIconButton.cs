/*
 * Shows exactly one of three icon images: num 1 enables the to-do icon, 2 the message icon, and
 * any other value, including 0 or negatives, the call icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppIconButton : MonoBehaviour {
	public Image ToDoIcon;
	public Image MessageIcon;
	public Image CallIcon;

	public void ApplyIcon(int num){
		if (num == 1) {
			ToDoIcon.enabled = true;
			MessageIcon.enabled = false;
			CallIcon.enabled = false;
		}else if(num == 2){
			ToDoIcon.enabled = false;
			MessageIcon.enabled = true;
			CallIcon.enabled = false;
		}else{
			ToDoIcon.enabled = false;
			MessageIcon.enabled = false;
			CallIcon.enabled = true;
		}
	}
}
