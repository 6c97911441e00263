/*
 * Plain data for one law: its number label, its text, and an event code matched against reports.
 */
using UnityEngine;

public class Laws {

	public string LawNum;
	public string LawContent;
	public int IntForEvent;
	
	public Laws(string newNum, string newContent, int newInt = 0) {
		LawNum = newNum;
		LawContent = newContent;
		IntForEvent = newInt;
	}
}
