/*
 * Holds one picture's file name, date, title, location, With text, full-size sprite and an event
 * number, and orders pictures by date.
 */
using UnityEngine;
using System;

public class Pictures : IComparable<Pictures> {
	public string FileName;
	public DateTime Date;
	public string Title;
	public string Location;
	public string With;
	public Sprite BigPicture;
    public int IntForEvent;

	public Pictures(string newFileName, DateTime newDate, string newTitle, string newLoc, string newWith, Sprite newBigPicture, int newInt = 0){
		FileName = newFileName;
		Date = newDate;
		Title = newTitle;
		Location = newLoc;
		With = newWith;
		BigPicture = newBigPicture;
        IntForEvent = newInt;
	}
	
	/// <summary>
	/// Date order, so sorting a list puts earlier pictures first.
	/// </summary>
	public int CompareTo(Pictures other){
		return this.Date.CompareTo(other.Date);
	}

	/// <summary>
	/// Date and sprite name joined by a comma.
	/// </summary>
	public override string ToString(){
		return Date + "," + BigPicture.name;
	}
}
