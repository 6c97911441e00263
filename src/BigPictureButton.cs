/*
 * On click, passes EventNum to the achievement check if touch is available.
 */
using UnityEngine;

public class BigPictureButton : MonoBehaviour {
	
	public int EventNum;

	public void ButtonClicked(){
		if(GameController.me.IsTouchAvailable){
			AchievementControl.me.AchievedOrNot(EventNum, false);
		}
	}
}
