/*
 * Holds a contact name, a number and two message strings, all set once by the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 
/// 在任务延迟时间里推送的短信信息，包含名称、发送号码和短信内容
/// 
/// </summary>

public class PendingMessage : List<PendingMessage> {
	public string Name,Number,FirstMessage,SecondMessage;

	public PendingMessage (string newName,string newNumber,string newFirst,string newSecond)
	{
	    Name = newName;
	    Number = newNumber;
	    FirstMessage = newFirst;
		SecondMessage = newSecond;
    }

}
