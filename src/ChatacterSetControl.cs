/*
 * At start, reads replicaJP.txt as UTF-8 from the working directory, logs it, then logs its
 * characters with repeats removed, in first-occurrence order.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.IO;

public class ChatacterSetControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		string fileText = File.ReadAllText("replicaJP.txt",Encoding.UTF8);

		Debug.Log (fileText);

		char[] charChars = fileText.ToCharArray();
		charChars = GetDistinctValues<char>(charChars);
		string noRepeat = new string(charChars,0,charChars.Length);

		Debug.Log (noRepeat);
	}

	/// <summary>
	/// Keeps each value's first occurrence in order, so {a,b,a,c} becomes {a,b,c}.
	/// </summary>
	public T[] GetDistinctValues<T>(T[] array)
	{
		List<T> list = new List<T>();

		for (int i = 0; i < array.Length; i++)
		{
			if(list.Contains(array[i]))
			{
				continue;
			}
			list.Add(array[i]);
		}
		return list.ToArray();
	}
}
