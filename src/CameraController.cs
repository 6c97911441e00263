/*
 * Shakes the camera and plays a rumble sound while the public `shake` timer is above zero. Each
 * frame subtracts deltaTime times decreaseFactor, so a shake of 0.5 with a factor of 1 lasts half
 * a second. The camera moves only when the "Vibration" setting is 1, and the sound plays only when
 * "SFX" is 1. When the shake ends, the position returns to where it was on enable and the sound
 * fades out over 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Linq; // for array
using I2.Loc;

public class CameraController : MonoBehaviour {
    public static CameraController me;
    public float shake;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;
    Vector3 originalPos;
    AudioSource source;
    bool fading;

    void Awake() {
        me = this;
        source = gameObject.GetComponent<AudioSource>();
    }

    void OnEnable() {
        // This is the rest position that every shake offset is added to and that is restored when
        // the shake ends.
        originalPos = gameObject.transform.localPosition;
    }

    void Update() {    
        Vibration();
        // Movement needs "Vibration" set to 1, while the rumble sound is gated separately by
        // "SFX", so either can run without the other. The shake wears off either way.
        if (PlayerPrefsControl.me.GetVars("Vibration") == 1) {
            if (shake > 0) {
                // A new random offset is chosen each frame inside a sphere of radius shakeAmount;
                // with 0.7 the camera moves up to 0.7 units from its rest position.
                gameObject.transform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else {
                shake = 0f;
                gameObject.transform.localPosition = originalPos;
            }
        }
        else if (shake > 0) {
            shake -= Time.deltaTime * decreaseFactor;
        }
    }
    void Vibration() {
        if (PlayerPrefsControl.me.GetVars("SFX") == 1) {
            if (shake > 0) {
                // A running fade-out is cancelled and the volume set back to 1, so a new shake
                // plays at full volume.
                if (!source.isPlaying) {
                    if (fading) {
                        StopCoroutine("FadeOut");
                        fading = false;
                    }
                    source.volume = 1;
                    source.Play();
                }
            }
            else {
                if (source.isPlaying) {
                    // The fading flag keeps a second FadeOut from starting while one is still
                    // running.
                    if (!fading) {
                        StartCoroutine("FadeOut");
                    }
                }
            }
        }
    }
    IEnumerator FadeOut() {
        fading = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", source.volume, "to", 0f, "time", 0.2f, "onupdate", "VolumeUpdate"));
        yield return new WaitForSeconds(0.2f);
        // Stops only after the 0.2-second tween has lowered the volume.
        source.Stop();
        fading = false;
    }
    void VolumeUpdate(float vol) {
        source.volume = vol;
    }
}
