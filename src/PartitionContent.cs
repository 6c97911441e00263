/// <summary>
/// Holds one chat line's text and its received-or-sent flag.
/// </summary>
public class PartitionContent {
    public string Content;
    public int ReceivedSent;
    public PartitionContent(string newContent, int newRS) {
        Content = newContent;
        ReceivedSent = newRS;
    }
}
