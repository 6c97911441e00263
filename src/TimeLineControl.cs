/*
 * Builds and animates a timeline panel listing open to-dos, message notifications and call
 * notifications. MessageNotiList and CallNotiList stamp themselves with the game clock's time when
 * created and sort newest first. TimeLineControl uses a three-state flag (0 hidden, 1 animating, 2
 * shown), and each slide coroutine brackets its animation with a GameController.UpTouchStack and
 * DownTouchStack pair. Opening calls ListUp, which fills row objects from the to-do app's list,
 * MList and CList, reusing rows by position and destroying leftovers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageNotiList : IComparable<MessageNotiList> {
	public string Name;
	public string Number;
	public DateTime MessageDate;
	public string Content;
	public MessageNotiList(string newName, string newNumber, string newContent) {
		Name = newName;
		Number = newNumber;
		// The timestamp comes from ClockController when the object is constructed, not when the
		// entry is later added to MList.
		MessageDate = ClockController.me.GetDateTime();
		Content = newContent;
	}
	
	public int CompareTo(MessageNotiList other){
		// Negating the comparison reverses the order, so List.Sort puts the latest MessageDate
		// first.
		return MessageDate.CompareTo(other.MessageDate)*(-1);
	}
}
public class CallNotiList : IComparable<CallNotiList> {
	public string Name;
	public string Number;
	public DateTime CallDate;
	public CallNotiList(string newName, string newNumber) {
		Name = newName;
		Number = newNumber;
		CallDate = ClockController.me.GetDateTime();
	}
	
	public int CompareTo(CallNotiList other){
		// Uses the same negation as for messages, so a later CallDate sorts first.
		return CallDate.CompareTo(other.CallDate)*(-1);
	}
}
public class TimeLineControl : MonoBehaviour {

	public static TimeLineControl me;
	
	public int TimeLineStatus = 0; // 0: stop, 1: play, 2: playover

	public List<MessageNotiList> MList; // 타임라인으로 보낸 메시지 노티
	public List<CallNotiList> CList; // 타임라인으로 보낸 콜 노티	
	public GameObject ListPrefab; // 리스트 프리펩
	private List<GameObject> madeList; // 화면에 나온 리스트들
	public Transform ParentForList; // 리스트들을 담을 곳
	
	void Awake(){
		
		me = this;
		
	}

	public void LayerStart(){
		
		if(GameController.me.IsTouchAvailable && TimeLineStatus == 0){
			StartCoroutine("LayerStartIE");
		}
		
	}
	
	IEnumerator LayerStartIE(){
		
		// UpTouchStack here and DownTouchStack after the wait form one pair per coroutine run;
		// both of the panel's slide coroutines follow this pattern.
		GameController.me.UpTouchStack();
		
		TimeLineStatus = 1;
		
		ListUp();
		
		iTween.MoveTo(gameObject, iTween.Hash("y", -134f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
		
		yield return new WaitForSeconds(0.7f);
		
		TimeLineStatus = 2;

		GameController.me.DownTouchStack();		
	}

	public void LayerStop(){
		
		// Only an open panel (state 2) can close, so a stop request during the 0.7 second opening
		// is ignored.
		if(TimeLineStatus == 2){
			StartCoroutine("LayerStopIE");
		}
		
	}
	
	IEnumerator LayerStopIE(){

		GameController.me.UpTouchStack();
		
		TimeLineStatus = 1;
		
		
		iTween.MoveTo(gameObject, iTween.Hash("y", 134f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		
		yield return new WaitForSeconds(0.3f);
		
		TimeLineStatus = 0;

		GameController.me.DownTouchStack();		
	}
	
	void Start() {
		// All three lists must be created before ListUp runs, because ListUp reads their Count.
		MList = new List<MessageNotiList>();
		CList = new List<CallNotiList>();
		madeList = new List<GameObject>();
	}
	
	public void ListUp() {
		int index = 0;
		
		// The to-do block appears only when both stored variables have exactly these values;
		// otherwise the list starts at icon 2.
		if (PlayerPrefsControl.me.GetVars("ToDoInstalled") == 1 && PlayerPrefsControl.me.GetVars("ToDoTutorialOver") == 2) {
			
			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplyIcon", 1);
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplyIcon", 1);
			}
			
			index++;
			
			
			// Counts unachieved to-dos, so a single placeholder row is shown when every to-do is
			// achieved or the list is empty.
			int openToDoCount = 0;
			
			for (int i = 0; i < ToDoAppControl.me.TodoList.Count; i++) {
				if (!ToDoAppControl.me.TodoList[i].IsAchieved) {
					
					if (madeList.Count > index) {
						madeList[index].SendMessage("ApplyToDo", ToDoAppControl.me.TodoList[i]);
					} else {
						GameObject row = Instantiate(ListPrefab);
						madeList.Add(row);
						row.transform.SetParent(ParentForList);
						row.transform.localScale = new Vector3(1f, 1f, 1f);
						row.SendMessage("ApplyToDo", ToDoAppControl.me.TodoList[i]);
					}
					
					index++;
					openToDoCount++;
					
				}
			} // for 끝
			
			if (openToDoCount == 0) {
				
				if (madeList.Count > index) {
					madeList[index].SendMessage("ApplyNull");
				} else {
					GameObject row = Instantiate(ListPrefab);
					madeList.Add(row);
					row.transform.SetParent(ParentForList);
					row.transform.localScale = new Vector3(1f, 1f, 1f);
					row.SendMessage("ApplyNull");
				}
				
				index++;
				
			}

		} // if (PlayerPrefsControl.me.GetVars("ToDoInstalled") == 1 (투두앱 설치되어있는지 확인)
		
		
		
		if (madeList.Count > index) {
			madeList[index].SendMessage("ApplyIcon", 2);
		} else {
			GameObject row = Instantiate(ListPrefab);
			madeList.Add(row);
			row.transform.SetParent(ParentForList);
			row.transform.localScale = new Vector3(1f, 1f, 1f);
			row.SendMessage("ApplyIcon", 2);
		}
		
		index++;
		
		
		int messageCount = 0;
		
		// Messages are shown in MList's current order; nothing here sorts them.
		for (int i = 0; i < MList.Count; i++) {
			
			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplySMS", MList[i]);
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplySMS", MList[i]);
			}
			
			index++;
			messageCount++;
			
		} // for 끝
		
		// At this point messageCount equals MList.Count, so the placeholder appears only for an
		// empty MList. For example, with the to-do block off, two messages and no calls, the rows
		// are icon 2, two SMS rows, icon 3 and one placeholder, leaving index at 5.
		if (messageCount == 0) {
			
			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplyNull");
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplyNull");
			}
			
			index++;
			
		}
		
		if (madeList.Count > index) {
			madeList[index].SendMessage("ApplyIcon", 3);
		} else {
			GameObject row = Instantiate(ListPrefab);
			madeList.Add(row);
			row.transform.SetParent(ParentForList);
			row.transform.localScale = new Vector3(1f, 1f, 1f);
			row.SendMessage("ApplyIcon", 3);
		}
		
		index++;
		
		int callCount = 0;
		
		for (int i = 0; i < CList.Count; i++) {
			
			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplyCall", CList[i]);
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplyCall", CList[i]);
			}
			
			index++;
			callCount++;
			
		} // for 끝
		
		if (callCount == 0) {
			
			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplyNull");
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplyNull");
			}
			
			index++;
			
		}
		
		
		// Trims rows past the last one used, walking from the end so removals do not shift indices
		// still to be visited.
		if (madeList.Count > index) {
			for (int ii = madeList.Count-1; ii > index-1; ii--) {
				Destroy (madeList[ii]);
				madeList.RemoveAt(ii);
			}
		}
		
	} // 타임라인에 어떤 항목이 들어갈지 함수 끝
	
	// up 버튼 누르면
	public void UpButtonClicked(bool isFromCode = false) {
		// isFromCode lets other scripts close the panel even while touch input is unavailable.
		if (GameController.me.IsTouchAvailable || isFromCode) {
			LayerStop();
		}
	}	
	// down 버튼 누르면
	public void DownButtonClicked() {
		if (GameController.me.IsTouchAvailable) {
			LayerStart();
		}
	}

}
