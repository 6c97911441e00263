/*
 * Controls one line on a chat-style partition screen. It sizes the line to its text, reveals it
 * letter by letter or all at once, and handles the player's typed reply and the pill choice.
 * ChatDetail starts the typewriter coroutine and sets IsTyping, which stays true until the reveal
 * finishes or StopWritting is called. ChatDetailFast calls StopWritting first so a line can be
 * completed instantly. Scrolling, sound and the next input row are handed to
 * PartitionScreenControl, and reply and pill results are written to EventController_LB.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class PartitionButton : MonoBehaviour {
    public TextMeshProUGUI ChatText, ChatArrow;
    public LayoutElement script;
    public Button EnterButton;
    public TMP_InputField Input_Field;
    public bool IsTyping = false;
    /// <summary>
    /// Height in layout units given to each rendered line of text.
    /// </summary>
    private float lineHeight = 11f;
    void Start() {

    }

    public void ChatDetail(string mContent, int ReceivedOrSent) {
        IsTyping = true;
        ChatText.font = Resources.Load<TMP_FontAsset>(I2.Loc.ScriptLocalization.Get("TMP_FONT"));
        ChatArrow.font = Resources.Load<TMP_FontAsset>("Fonts & Materials/Replica6 SDF");
        ChatText.text = mContent;
        // The mesh is rebuilt before counting lines so the count reflects the new text. The row
        // height is lines times 11; for example, three lines gives 33.
        ChatText.ForceMeshUpdate();
        TMP_TextInfo textInfo = ChatText.GetTextInfo(mContent);
        int lineCount = textInfo.lineCount;
        script.preferredHeight = lineHeight * lineCount;
        // ReceivedOrSent 1 shows opaque green text with no prompt arrow; any other value shows a >
        // arrow and half-transparent green.
        if (ReceivedOrSent == 1) {
            ChatArrow.text = string.Empty;
            ChatText.color = new Color(0f, 1f, 0f, 1f);
        }
        else {
            ChatArrow.text = ">";
            ChatText.color = new Color(0, 1, 0, 0.5f);
        }
        PartitionScreenControl.me.ScrollDownToBottom();
        StartCoroutine(WriteText());
    }

    public void ChatDetailFast(string mContent, int ReceivedOrSent) {
        StopWritting();
        ChatText.text = mContent;
        ChatText.ForceMeshUpdate();
        TMP_TextInfo textInfo = ChatText.GetTextInfo(mContent);
        int lineCount = textInfo.lineCount;
        script.preferredHeight = lineHeight * lineCount;
        if (ReceivedOrSent == 1) {
            // In the instant view, 1 puts the text on the left at x -16 in opaque white. Any other
            // value puts it on the right at x 16 at half alpha.
            ChatText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-16f, -1f);
            ChatText.alignment = TextAlignmentOptions.TopLeft;
            ChatText.color = new Color(1f, 1f, 1f, 1f);
        }
        else {
            ChatText.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(16f, -1f);
            ChatText.alignment = TextAlignmentOptions.TopRight;
            ChatText.color = new Color(1f, 1f, 1f, 0.5f);
        }
        PartitionScreenControl.me.ScrollDownToBottom();
    }

    IEnumerator WriteText() {
        ChatText.maxVisibleCharacters = 0;
        ChatText.ForceMeshUpdate();
        TMP_TextInfo textInfo = ChatText.textInfo;
        int totalVisibleCharacters = textInfo.characterCount;
        int counter = 0;
        int visibleCount;
        while (true) {
            // One more character appears each step, with at least 0.01 seconds between steps. The
            // loop exits once all characters are shown, so the modulo never wraps. For 5
            // characters, the visible count goes 0, 1, 2, 3, 4, 5 and stops; empty text exits at
            // once.
            visibleCount = counter % (totalVisibleCharacters + 1);
            ChatText.maxVisibleCharacters = visibleCount;
            if (visibleCount >= totalVisibleCharacters) {
                break;
            }
            counter++;
            yield return new WaitForSeconds(0.01f);
        }
        IsTyping = false;
    }

    public void StopWritting() {
        // StopAllCoroutines also halts LineAdd if a pill reveal is running.
        StopAllCoroutines();
        IsTyping = false;
        // 10000 acts as "show everything", undoing a partial typewriter reveal.
        ChatText.maxVisibleCharacters = 10000;
    }

    public void InputEnded(TextMeshProUGUI inputText) {
        string str_to_find = "Knock";
        EnterButton.interactable = false;
        // Any reply containing Knock in any letter case, even inside a longer word, ends input and
        // sets the flag. Otherwise an empty reply refocuses the field, and anything else locks the
        // field and asks for the next input row. The Enter button stays disabled on every path.
        if (System.Text.RegularExpressions.Regex.IsMatch(inputText.text, str_to_find, System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
            Input_Field.DeactivateInputField();
            Input_Field.interactable = false;
            EventController_LB.me.KnockInputEnded = true;
            return;
        }
        if (inputText.text == string.Empty) {
            Input_Field.ActivateInputField();
            return;
        }
        Input_Field.DeactivateInputField();
        Input_Field.interactable = false;
        PartitionScreenControl.me.ShowInputPrefab();
    }

    public void ActivateInput() {
        Input_Field.ActivateInputField();
    }

    public void DeactivateInput() {
        Input_Field.DeactivateInputField();
    }

    public void ShowPill() {
        // Reveals three lines one at a time, half a second apart, with the screen's sound, then
        // stops that sound.
        ChatText.maxVisibleLines = 1;
        ChatText.maxVisibleCharacters = 10000;
        StartCoroutine(LineAdd());
        PartitionScreenControl.me.ScrollDownToBottom();
    }

    IEnumerator LineAdd() {
        PartitionScreenControl.me.PlaySFX();
        ChatText.maxVisibleLines = 1;
        yield return new WaitForSeconds(0.5f);
        ChatText.maxVisibleLines = 2;
        yield return new WaitForSeconds(0.5f);
        ChatText.maxVisibleLines = 3;
        PartitionScreenControl.me.source.Stop();
    }

    public void RedPillChosen() {
        Debug.Log("Red");
        // Only the first choice counts: once None0Red1Blue2 is nonzero, neither pill changes it.
        if (EventController_LB.me.None0Red1Blue2 == 0) {
            EventController_LB.me.None0Red1Blue2 = 1;
        }
    }

    public void BlePillChosen() {
        Debug.Log("Blue");
        if (EventController_LB.me.None0Red1Blue2 == 0) {
            EventController_LB.me.None0Red1Blue2 = 2;
        }
    }
}
