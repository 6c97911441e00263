/// <summary>
/// One text message. ReceivedSent is 1 for received and 2 for sent. Sorting uses CompareTo, which
/// puts the newest messages first.
/// </summary>
public class MessageHistory : System.IComparable<MessageHistory>, ICloneable<MessageHistory>
{
	public string Name;
	public string Number;
	public System.DateTime MessageDate;
	public int ReceivedSent;
	public string Content;
	public int IntForEvent;

	public MessageHistory(string newName, string newNumber, System.DateTime newDate, int newReceivedSent, string newContent, int newInt)
	{
		Name = newName;
		Number = newNumber;
		MessageDate = newDate;
		ReceivedSent = newReceivedSent;
		Content = newContent;
		IntForEvent = newInt;
	}

	public MessageHistory Clone()
	{
		return new MessageHistory(Name, Number, MessageDate, ReceivedSent, Content, IntForEvent);
	}

	public int CompareTo(MessageHistory other)
	{
		// Negating the date comparison reverses it, giving descending date order.
		return this.MessageDate.CompareTo(other.MessageDate) * -1;
	}

	public override string ToString()
	{
		return Name + "," + MessageDate + "," + ReceivedSent + "," + Content;
	}
}
