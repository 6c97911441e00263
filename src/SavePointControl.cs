/*
 * Slides a save-point panel in and out, rebuilds its rows, and snapshots call, message, to-do and
 * variable state from other app controllers. LayerStart and LayerStop drive a three-state flag (0
 * hidden, 1 animating, 2 shown), so neither coroutine starts from the wrong state. Each opening
 * calls ListUp, which reuses row objects in madeList by position, creates missing ones and
 * destroys surplus ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SavePointControl : MonoBehaviour {

	public static SavePointControl me;
	public CanvasGroup AppCV;
	
	public int SavePointStatus = 0; // 0: stop, 1: play, 2: playover

	public List<TimeLine> SaveList; // 타임라인 저장 리스트
	public GameObject ListPrefab; // 리스트 프리펩
	private List<GameObject> madeList; // 화면에 나온 리스트들
	public Transform ParentForList; // 리스트들을 담을 곳

	public List<CallHistory> CallHistoryListForTL;
	public List<MessageHistory> MessageHistoryListForTL;
	public List<ToDo> ToDoHistoryListForTL;
	public Dictionary<string, int> VariablesForTL;
	
	void Awake(){
		
		me = this;
		
	}

	public void LayerStart(){
		
		// Requiring state 0 means a press during the 0.7 second drop, or while the panel is open,
		// is ignored.
		if(GameController.me.IsTouchAvailable && SavePointStatus == 0){
			StartCoroutine("LayerStartIE");
		}
		
	}
	
	IEnumerator LayerStartIE(){
		
		SavePointStatus = 1;
		
		ListUp();
		
		// The panel drops to local y -134 with a bounce, and the status becomes 2 only after the
		// same 0.7 seconds, so LayerStop cannot interrupt the drop.
		iTween.MoveTo(gameObject, iTween.Hash("y", -134f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
		
		yield return new WaitForSeconds(0.7f);
		
		SavePointStatus = 2;
		
	}

	public void LayerStop(){
		
		if(SavePointStatus == 2){
			StartCoroutine("LayerStopIE");
		}
		
	}
	
	IEnumerator LayerStopIE(){
		
		SavePointStatus = 1;
		
		
		iTween.MoveTo(gameObject, iTween.Hash("y", 134f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		
		yield return new WaitForSeconds(0.3f);
		
		SavePointStatus = 0;
		
	}

	void Start() {
		// These lists must exist before ListUp runs, because ListUp reads SaveList.Count and
		// madeList.Count.
		SaveList = new List<TimeLine>();
		madeList = new List<GameObject>();
	}
	
	// 타임라인에 어떤 항목이 들어갈지 함수
	public void ListUp() {
		// Rows are always icon 1, reboot row, icon 2, then either SaveList[0] or an empty
		// placeholder, so index always ends at 4 and any later SaveList entries are not shown.
		int index = 0;

		if (madeList.Count > index) {
			madeList[index].SendMessage("ApplyIconForSave", 1);
		} else {
			GameObject row = Instantiate(ListPrefab);
			madeList.Add(row);
			row.transform.SetParent(ParentForList);
			row.transform.localScale = new Vector3(1f, 1f, 1f);
			row.SendMessage("ApplyIconForSave", 1);
		}
		
		index++;

		if (madeList.Count > index) {
			madeList[index].SendMessage("ApplyRebootForSave");
		} else {
			GameObject row = Instantiate(ListPrefab);
			madeList.Add(row);
			row.transform.SetParent(ParentForList);
			row.transform.localScale = new Vector3(1f, 1f, 1f);
			row.SendMessage("ApplyRebootForSave");
		}
		
		index++;

		if (madeList.Count > index) {
			madeList[index].SendMessage("ApplyIconForSave", 2);
		} else {
			GameObject row = Instantiate(ListPrefab);
			madeList.Add(row);
			row.transform.SetParent(ParentForList);
			row.transform.localScale = new Vector3(1f, 1f, 1f);
			row.SendMessage("ApplyIconForSave", 2);
		}
		
		index++;

		if (SaveList.Count != 0) {
			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplyForSave", SaveList[0]);
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplyForSave", SaveList[0]);
			}
			
			index++;
		}

		if (SaveList.Count == 0) {

			if (madeList.Count > index) {
				madeList[index].SendMessage("ApplyNullForSave");
			} else {
				GameObject row = Instantiate(ListPrefab);
				madeList.Add(row);
				row.transform.SetParent(ParentForList);
				row.transform.localScale = new Vector3(1f, 1f, 1f);
				row.SendMessage("ApplyNullForSave");
			}
			
			index++;
				
		}

		
		
		if (madeList.Count > index) {
			// Removing from the end down to index means RemoveAt never shifts a row still to be
			// visited; with 6 rows and index 4, rows 5 and 4 are destroyed, leaving 4.
			for (int ii = madeList.Count-1; ii > index-1; ii--) {
				Destroy (madeList[ii]);
				madeList.RemoveAt(ii);
			}
		}
		

	} // 타임라인에 어떤 항목이 들어갈지 함수 끝	

	// up 버튼 누르면
	public void UpButtonClicked() {
		LayerStop();
	}	
	// down 버튼 누르면
	public void DownButtonClicked() {
		if (GameController.me.IsTouchAvailable) {
			LayerStart();
		}
	}
	
	public void TempSaveStats(){
		
		// ConvertAll builds new lists from each element's Clone result, so later adds or removes
		// in the apps' own lists do not change these saved lists.
		CallHistoryListForTL = PhoneAppControl.me.HistoryList.ConvertAll<CallHistory>(ch => ch.Clone());
		MessageHistoryListForTL = MessageAppControl.me.HistoryList.ConvertAll<MessageHistory>(mh => mh.Clone());
		ToDoHistoryListForTL = ToDoAppControl.me.TodoList.ConvertAll<ToDo>(th => th.Clone());
		// The dictionary constructor copies the current key/value pairs into a separate
		// dictionary.
		VariablesForTL = new Dictionary<string, int>(PlayerPrefsControl.me.dictionaryVariables);
	}

}
