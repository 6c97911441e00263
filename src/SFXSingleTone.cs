/*
 * Keeps a single sound-effect player alive across scene loads: a later copy destroys its own
 * object in Awake, and PlaySFX stops the current clip and plays the one at the given index.
 */
using UnityEngine;

public class SFXSingleTone : MonoBehaviour {
	
	public static SFXSingleTone me;
	public AudioClip[] SFXClips;
	
	void Awake()
	{
		if(me != null && me != this)
		{
			Destroy(this.gameObject);
			return;
		}
		me = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void PlaySFX(int i)
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = SFXClips[i];
		GetComponent<AudioSource>().Play();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public static SFXSingleTone GetInstance()
	{
		return me;
	}
}
