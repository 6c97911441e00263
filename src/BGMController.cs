/*
 * Plays the looping menu song with fades. Only Status.MENU has any effect, and other statuses are
 * ignored. FadeIn starts playback and tweens the volume from 0 to 1 over 3 seconds with iTween,
 * which calls VolumeUpdate on each step. FadeOut tweens the volume to 0 over 1 second and then
 * stops playback. StopAndResetBGM stops at once without a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq; // for array

public class BGMController : MonoBehaviour {
    public static BGMController me;
    public AudioClip MenuSong;
    AudioSource source;
    bool fading;

    public enum Status {
        MENU, IN_GAME, ENDING
    };
    void Awake() {
        me = this;
        source = gameObject.GetComponent<AudioSource>();
    }

    public void StartBGM(Status mStatus) {
        if (mStatus == Status.MENU) {
            source.loop = true;
            source.clip = MenuSong;
            // The volume starts at 0, so the FadeIn tween, which reads source.volume as its start,
            // rises from silence.
            source.volume = 0;
            StartCoroutine("FadeIn");
        }
    }

    public void StopBGM(Status mStatus) {
        if (mStatus == Status.MENU) {
            StartCoroutine("FadeOut");
        }
    }
    IEnumerator FadeIn() {
        fading = true;
        source.Play();
        iTween.ValueTo(gameObject, iTween.Hash("from", source.volume, "to", 1f, "time", 3f, "onupdate", "VolumeUpdate"));
        // The wait matches the 3-second tween time.
        yield return new WaitForSeconds(3);
        fading = false;
    }
    IEnumerator FadeOut() {
        fading = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", source.volume, "to", 0f, "time", 1f, "onupdate", "VolumeUpdate"));
        yield return new WaitForSeconds(1);
        // Stopping only after the 1-second wait lets the tween reach silence first.
        source.Stop();
        fading = false;
    }
    public void StopAndResetBGM() {
        source.loop = false;
        source.Stop();
    }
    void VolumeUpdate(float vol) {
        source.volume = vol;
    }
}
