/*
 * Holds the contact data and mirrors it as row objects under this transform. ListUp reuses
 * existing rows, creates rows for extra contacts and destroys surplus ones, and pushes each
 * Contact into its row through SendMessage.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ordered by Name with string.CompareTo, which is culture-sensitive, so ContactList.Sort()
/// arranges contacts by name.
/// </summary>
public class Contact : System.IComparable<Contact>
{
	public string Name;
	public string PhoneNum;

	public Contact(string newName, string newPhoneNum)
	{
		Name = newName;
		PhoneNum = newPhoneNum;
	}

	public int CompareTo(Contact other)
	{
		return Name.CompareTo(other.Name);
	}

	public override string ToString()
	{
		return Name + "," + PhoneNum;
	}
}

public class ContactListControl : MonoBehaviour
{
	public static ContactListControl me;

	List<GameObject> madeList;

	public List<Contact> ContactList;

	public GameObject ListPrefab;

	// Use this for initialization
	void Awake()
	{
		me = this;

		ContactList = new List<Contact>();
	}

	// Use this for initialization
	void Start()
	{
		madeList = new List<GameObject>();
	}

	public void ListUp()
	{
		int listMadeNum = 0;

		for (int i = 0; i < ContactList.Count; i++)
		{
			if (madeList.Count > i)
			{
				// SendMessage needs a component on the row with a ContactsDetail method that takes
				// a Contact.
				madeList[i].SendMessage("ContactsDetail", ContactList[i]);
			}
			else
			{
				GameObject newRow = Instantiate(ListPrefab);
				madeList.Add(newRow);
				newRow.transform.SetParent(this.gameObject.transform);
				newRow.transform.localScale = new Vector3(1f, 1f, 1f);
				newRow.SendMessage("ContactsDetail", ContactList[i]);
			}

			listMadeNum = listMadeNum + 1;
		}

		if (madeList.Count > listMadeNum)
		{
			Debug.Log("Made list is " + madeList.Count + ", and listMadeNum is " + listMadeNum);

			// Surplus rows are removed from the end backwards so RemoveAt keeps earlier indexes
			// valid; e.g. 5 rows and 3 contacts destroy rows 4 and then 3.
			for (int i = madeList.Count - 1; i > listMadeNum - 1; i--)
			{
				Destroy(madeList[i]);
				madeList.RemoveAt(i);
			}
		}
	}

	public void ResetAllPrepabs()
	{
		for (int i = 0; i < madeList.Count; i++)
		{
			Destroy(madeList[i]);
		}

		madeList.Clear();
	}
}
