/*
 * Represents one save point: a name, a number, a text and an integer kind code, stamped with the
 * current game clock time. It also holds the history lists and variables that SavePointControl has
 * at construction, and instances sort newest first.
 */
using System;
using System.Collections.Generic;

public class TimeLine : IComparable<TimeLine>
{
	public List<CallHistory> CallHistoryListForTL;

	public List<MessageHistory> MessageHistoryListForTL;

	public List<ToDo> ToDoHistoryListForTL;

	public Dictionary<string, int> VariablesForTL;

	public string Name;

	public string Number;

	public string Content;

	public int IsCallMessageToDo;

	public DateTime SaveDate;

	public TimeLine(string newName, string newNumber, string newContent, int newCMT)
	{
		Name = newName;
		Number = newNumber;
		Content = newContent;
		IsCallMessageToDo = newCMT;
		SaveDate = ClockController.me.GetDateTime();
		// Plain assignment of reference-type fields, so these point at the same list and
		// dictionary objects SavePointControl holds at that moment.
		CallHistoryListForTL = SavePointControl.me.CallHistoryListForTL;
		MessageHistoryListForTL = SavePointControl.me.MessageHistoryListForTL;
		ToDoHistoryListForTL = SavePointControl.me.ToDoHistoryListForTL;
		VariablesForTL = SavePointControl.me.VariablesForTL;
	}

	public int CompareTo(TimeLine other)
	{
		// Negating reverses DateTime order, so List.Sort puts the latest SaveDate first; 10:00
		// against 09:00 gives 1, negated to -1.
		return -1 * SaveDate.CompareTo(other.SaveDate);
	}
}
