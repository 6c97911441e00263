/*
 * Drives a music player over MusicClips. AlbumImages and the six TitleTexts are read with the same
 * indexOfBGM, so all three need matching order and length. Playback state lives in isPlayingBGM,
 * isPaused and isStopping, and Update recomputes the volume from the slider each frame and
 * advances to the next clip when one ends. StopBGM fades out while isStopping locks the buttons
 * and the volume update. The slider value is saved in AppStop and read back in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MusicAppControl : MonoBehaviour
{
	public static MusicAppControl me;
	public CanvasGroup AppCV;

	public AudioClip[] MusicClips;
    public Sprite[] AlbumImages;
	/// <summary>
	/// Built in Awake because each title appends the localized composer label.
	/// </summary>
	string[] TitleTexts;

	public AudioSource BGMSource;
	public Slider VolumeSlider;
	public Image PlayButton;
	public Sprite PlaySprite;
	public Sprite PauseSprite;
	public TextMeshProUGUI TitleText;
	public Image AlbumImage;

	/// <summary>
	/// Means playback is intended. Pausing clears it, so ControlMusicLength does not treat a paused
	/// clip as finished.
	/// </summary>
	bool isPlayingBGM;
	int indexOfBGM;
	/// <summary>
	/// True during StopBGM's fade. It blocks StartBGM, pause, resume, the buttons, and Update's
	/// volume write.
	/// </summary>
	bool isStopping;
	/// <summary>
	/// Set true only by PauseBGM. ResumeBGM acts only while it is set.
	/// </summary>
	bool isPaused;

	/// <summary>
	/// Default volume scale; for example, a slider value of 0.5 gives 0.125.
	/// </summary>
	float volumeModifier = 0.25f;

	void Awake()
	{
		me = this;
		TitleTexts = new string[] {
			"The rain song II"
			+ "\n" + I2.Loc.ScriptLocalization.Get("LB_MUSIC_COMPOSER") + " Zero-project",
			"Missing"
			+ "\n" + I2.Loc.ScriptLocalization.Get("LB_MUSIC_COMPOSER") + " Zero-project",
			"The mafia"
			+ "\n" + I2.Loc.ScriptLocalization.Get("LB_MUSIC_COMPOSER") + " Zero-project",
			"Promises"
			+ "\n" + I2.Loc.ScriptLocalization.Get("LB_MUSIC_COMPOSER") + " Zero-project",
			"So many lonely nights"
			+ "\n" + I2.Loc.ScriptLocalization.Get("LB_MUSIC_COMPOSER") + " Zero-project",
			"The rain song"
			+ "\n" + I2.Loc.ScriptLocalization.Get("LB_MUSIC_COMPOSER") + " Zero-project"
		};
	}

	void Start()
	{
		transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		VolumeSlider.normalizedValue = PlayerPrefs.GetFloat("BGMVolume", 0.5f);
		BGMSource.volume = VolumeSlider.normalizedValue * volumeModifier;

		// Saved track index read from PlayerPrefsControl; it must be within the MusicClips range.
		indexOfBGM = PlayerPrefsControl.me.GetVars("IndexOfBGM");
		BGMSource.clip = MusicClips[indexOfBGM];

		UpdateTextAndImage();
	}

	public void AppStart()
	{
		StartCoroutine("AppStartIE");
	}

	IEnumerator AppStartIE()
	{
		GameController.me.UpTouchStack();
		yield return new WaitForSeconds(0.1f);
		AppCV.interactable = true;
		AppCV.blocksRaycasts = true;
		iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.3f);
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 1f, "time", 0.3f, "onupdate", "AppGroupAlpha"));
		yield return new WaitForSeconds(0.3f);
		GameController.me.liveScreen = GameController.LiveScreen.MUSIC;
		UnderBarControl.me.ShowBar();
		

		GameController.me.DownTouchStack();
	}

	public void AppStop()
	{
		PlayerPrefs.SetFloat("BGMVolume", VolumeSlider.normalizedValue);
		StartCoroutine("AppStopIE");
	}

	IEnumerator AppStopIE()
	{
		GameController.me.UpTouchStack();

		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", AppCV.alpha, "to", 0f, "time", 0.2f, "onupdate", "AppGroupAlpha"));
		UnderBarControl.me.HideBar();
		yield return new WaitForSeconds(0.3f);
		AppCV.interactable = false;
		AppCV.blocksRaycasts = false;
		GameController.me.DownTouchStack();
	}

	void AppGroupAlpha(float alpha)
	{
		AppCV.alpha = alpha;
	}

	public void StartBGM()
	{
		// Does nothing while fading out or already playing. Otherwise it reloads the saved index
		// and plays only if the player last left music on, which is the default.
		if (!isStopping && !isPlayingBGM)
		{
			BGMSource.Stop();

			indexOfBGM = PlayerPrefsControl.me.GetVars("IndexOfBGM");
			BGMSource.clip = MusicClips[indexOfBGM];
			UpdateTextAndImage();

			// PlayerWantBGM is written by PlayOrPauseButtonClicked.
			if (PlayerPrefs.GetInt("PlayerWantBGM", 1) == 1)
			{
				BGMSource.Play();
				isPlayingBGM = true;
				PlayButton.sprite = PauseSprite;
			}
		}
	}

	public void ResumeBGM()
	{
		if (!isStopping && !isPlayingBGM && isPaused)
		{
			BGMSource.Play();
			isPlayingBGM = true;
			isPaused = false;
			PlayButton.sprite = PauseSprite;
		}
	}

	public void PauseBGM()
	{
		if (!isStopping && isPlayingBGM)
		{
			isPlayingBGM = false;
			isPaused = true;
			BGMSource.Pause();
			PlayButton.sprite = PlaySprite;
		}
	}

	/// <summary>
	/// A coroutine, so callers must run it with StartCoroutine. It fades to silence over t seconds,
	/// then stops and restores the slider-based volume so the next play is audible.
	/// </summary>
	public IEnumerator StopBGM(float t)
	{
		isStopping = true;
		iTween.AudioTo(gameObject, iTween.Hash("time", t, "volume", 0f));
		yield return new WaitForSeconds(t);
		isPlayingBGM = false;
		isStopping = false;
		BGMSource.Stop();
		BGMSource.volume = VolumeSlider.normalizedValue * volumeModifier;
	}

	void Update()
	{
		if (!isStopping)
		{
			// Tracks 3 and 4 use 0.15 instead of 0.25; a slider value of 0.5 gives 0.075.
			if (indexOfBGM == 3 || indexOfBGM == 4)
			{
				BGMSource.volume = VolumeSlider.normalizedValue * 0.15f;
			}
			else
			{
				BGMSource.volume = VolumeSlider.normalizedValue * volumeModifier;
			}
			ControlMusicLength();
			
		}
	}

	void ControlMusicLength()
	{
		// A clip that ended on its own has isPlaying false while isPlayingBGM is still true, and
		// that pair triggers the advance.
		if (!BGMSource.isPlaying && isPlayingBGM && !isStopping)
		{
			BGMSource.Stop();
			isPlayingBGM = false;
			indexOfBGM = GetNextMusic();
			BGMSource.clip = MusicClips[indexOfBGM];
			BGMSource.Play();
			isPlayingBGM = true;
			UpdateTextAndImage();
		}
	}

	int GetNextMusic()
	{
		// Wraps to the start: with six clips, index 5 goes to 0.
		int nextIndex = indexOfBGM + 1;
		if (nextIndex >= MusicClips.Length)
		{
			nextIndex = 0;
		}
		return nextIndex;
	}

	public void PlayOrPauseButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && !isStopping)
		{
			if (isPlayingBGM)
			{
				isPlayingBGM = false;
				BGMSource.Pause();
				PlayButton.sprite = PlaySprite;
				// The choice is saved, so StartBGM respects it later.
				PlayerPrefs.SetInt("PlayerWantBGM", 0);
			}
			else
			{
				isPlayingBGM = true;
				// The player's own play ends a pause made by a call, so ResumeBGM leaves it alone.
				isPaused = false;
				BGMSource.Play();
				PlayButton.sprite = PauseSprite;
				PlayerPrefs.SetInt("PlayerWantBGM", 1);
			}
		}
	}

	public void BackButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && !isStopping)
		{
			// Restarts the current clip from its beginning. When nothing is playing, it only stops
			// the clip, which rewinds it.
			if (isPlayingBGM)
			{
				isPlayingBGM = false;
				BGMSource.Stop();
				BGMSource.Play();
				isPlayingBGM = true;
			}
			else
			{
				BGMSource.Stop();
			}
		}
	}

	public void ForwardButtonClicked()
	{
		if (GameController.me.IsTouchAvailable && !isStopping)
		{
			// Moves to the next clip, starting playback only if a clip was already playing.
			if (isPlayingBGM)
			{
				isPlayingBGM = false;
				BGMSource.Stop();
				indexOfBGM = GetNextMusic();
				BGMSource.clip = MusicClips[indexOfBGM];
				BGMSource.Play();
				isPlayingBGM = true;
			}
			else
			{
				BGMSource.Stop();
				indexOfBGM = GetNextMusic();
				BGMSource.clip = MusicClips[indexOfBGM];
			}
			UpdateTextAndImage();
		}
	}

	void UpdateTextAndImage()
	{
		AlbumImage.sprite = AlbumImages[indexOfBGM];
		TitleText.text = TitleTexts[indexOfBGM];
	}
}
