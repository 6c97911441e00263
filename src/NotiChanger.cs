/*
 * Shows the missed-call and missed-text summary next to the notification bar, reading both counts
 * from the NotificationController singleton. Awake publishes this instance as me. Start applies
 * the localized font and draws once. Nothing here watches the counts, so Refresh must be called
 * again whenever they change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class NotiChanger : MonoBehaviour {
    public static NotiChanger me;
    public TextMeshProUGUI MissedCalls, MissedTexts;
    public Image PhoneIcon, TextIcon, Horizontal;
    /// <summary>
    /// Sets the static handle before any Start runs, so code elsewhere that calls Refresh finds
    /// this instance.
    /// </summary>
    void Awake() {
        me = this;
    }

    // Start is called before the first frame update
    void Start() {
        // The font asset path comes from the localization table, so each language can supply its
        // own TextMeshPro font.
        MissedCalls.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        MissedTexts.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        Refresh();
    }

    public void Refresh() {
        if (NotificationController.me.MissedCallNum == 0 && NotificationController.me.MissedTextNum == 0) { // 둘다 0
            Horizontal.enabled = false;
        }
        else {
            Horizontal.enabled = true;
        }
        // With no calls but some texts, the text row moves into the phone row's slot so no gap is
        // left; in every other case it returns to its fixed second-row position. For example,
        // calls 0 and texts 3 hides the phone row and shows the text row where the phone row was.
        if (NotificationController.me.MissedCallNum == 0 && NotificationController.me.MissedTextNum > 0) { // 전화 0, 텍스트 1이상
            TextIcon.gameObject.transform.localPosition = PhoneIcon.gameObject.transform.localPosition;            
            MissedTexts.gameObject.transform.localPosition = MissedCalls.gameObject.transform.localPosition;
        }
        else { // 그 외에는 위치 통일
            TextIcon.gameObject.transform.localPosition = new Vector3(-32, -13, 0);           
            MissedTexts.gameObject.transform.localPosition = new Vector3(18, -13, 0);
        }
        // A zero count hides the icon and label but leaves the old label text in place.
        if (NotificationController.me.MissedCallNum == 0) {
            PhoneIcon.enabled = false;            
            MissedCalls.enabled = false;
        }
        else if (NotificationController.me.MissedCallNum == 1) {
            PhoneIcon.enabled = true;            
            MissedCalls.text = "<font=\"Replica6 SDF\">" + NotificationController.me.MissedCallNum + "</font> " + I2.Loc.ScriptLocalization.Get("LB_FIRST_MC");
            MissedCalls.enabled = true;
        }
        else {
            PhoneIcon.enabled = true;            
            MissedCalls.text = "<font=\"Replica6 SDF\">" + NotificationController.me.MissedCallNum + "</font> " + I2.Loc.ScriptLocalization.Get("LB_FIRST_MCS");
            MissedCalls.enabled = true;
        }
        if (NotificationController.me.MissedTextNum == 0) {            
            TextIcon.enabled = false;            
            MissedTexts.enabled = false;
        }
        else if (NotificationController.me.MissedTextNum == 1) {                        
            TextIcon.enabled = true;          
            MissedTexts.text = "<font=\"Replica6 SDF\">" + NotificationController.me.MissedTextNum + "</font> " + I2.Loc.ScriptLocalization.Get("LB_FIRST_MM");
            MissedTexts.enabled = true;
        }
        else {            
            TextIcon.enabled = true;            
            MissedTexts.text = "<font=\"Replica6 SDF\">" + NotificationController.me.MissedTextNum + "</font> " + I2.Loc.ScriptLocalization.Get("LB_FIRST_MMS");
            MissedTexts.enabled = true;
        }
    }
}
