/*
 * Keeps an in-game clock that starts from a fixed moment and advances one game second for each
 * real second of WaitForSeconds. The coroutine refreshes the top bar and big clock displays when
 * it starts and after each minute change. SetDateTime replaces the time and restarts the
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Linq; // for array
using I2.Loc;

public class ClockController : MonoBehaviour {
    public static ClockController me;
    DateTime GameDateTime;
    DateTime PausedDateTime;

    void Awake() {
        GameDateTime = new DateTime(2014, 11, 4, 21, 28, 0);
        me = this;
    }

    void Start() {
        StartCoroutine("UpdateServerTime");
    }
    IEnumerator UpdateServerTime() {
        // Refreshing at the start of each run makes a time set through SetDateTime appear at once.
        TopBarControl.me.ChangeNumTexts();
        BigClockControl.me.ChangeSprites();
        while (true) {
            PausedDateTime = DateTime.Now;

            DateTime beforeDate = GameDateTime;
            GameDateTime = GameDateTime.AddSeconds(1);
            // Example: going from 10:05:59 to 10:06:00 changes the minute, so the displays refresh
            // once per game minute and not every second.
            if (beforeDate.Minute != GameDateTime.Minute) {
                TopBarControl.me.ChangeNumTexts();
                BigClockControl.me.ChangeSprites();
            }

            yield return new WaitForSeconds(1);
        }
    }

    public DateTime GetDateTime() {
        return GameDateTime;
    }

    public void SetDateTime(DateTime mDT) {
        // Stopping by name before restarting keeps one loop running; two loops would each add a
        // second every tick.
        StopCoroutine("UpdateServerTime");
        GameDateTime = mDT;
        StartCoroutine("UpdateServerTime");
    }
}
