/*
 * Holds one call-log entry: the caller's name and number, the call time, an RCM code, the
 * elapsed-time text, whether the call was answered, and an integer that the list button passes on
 * when clicked. Entries can be cloned field by field and sort newest first.
 */
using UnityEngine;

public class CallHistory : System.IComparable<CallHistory>, ICloneable<CallHistory>
{
	public string Name;
	public string Number;
	public System.DateTime CallDate;
	/// <summary>
	/// CallListButton reads 1 as a received call, 2 as an outgoing call, and any other value as the
	/// bounce icon; 3 also selects its own unanswered label.
	/// </summary>
	public int RCM;
	public string TimeElapsed;
	public bool Answered;
	public int IntForEvent;

	public CallHistory(string newName, string newNumber, System.DateTime newDate, int newRCM, string newTimeElapsed, bool newAnswered, int newInt = 0)
	{
		Name = newName;
		Number = newNumber;
		CallDate = newDate;
		RCM = newRCM;
		TimeElapsed = newTimeElapsed;
		Answered = newAnswered;
		IntForEvent = newInt;
	}


	public CallHistory Clone()
	{
		// The constructor arguments are placeholders, and the object initializer then overwrites
		// every field with this entry's values.
		return new CallHistory(string.Empty, string.Empty, ClockController.me.GetDateTime(), 0, string.Empty, true)
		{
			Name = this.Name,
			Number = this.Number,
			CallDate = this.CallDate,
			RCM = this.RCM,
			TimeElapsed = this.TimeElapsed,
			Answered = this.Answered,
			IntForEvent = this.IntForEvent
		};
	}

	public int CompareTo(CallHistory other)
	{
		// Negating the date comparison makes sorting put later CallDate values first.
		return this.CallDate.CompareTo(other.CallDate) * -1;
	}

	public override string ToString()
	{
		return Name + "," + CallDate + "," + RCM + "," + TimeElapsed;
	}
}
