// Stand-in for ScrollSnapRect, the widely shared paged scroll view helper script (a scroll view
// that snaps to whole pages). Nothing is drawn here, so the pager is the index of the page shown.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    /// <summary>The page shown, counted from 0.</summary>
    public int CurrentPage { get; private set; }

    /// <summary>Jumps to a page at once; there is no page before the first.</summary>
    public void SetPage(int aPageIndex)
    {
        CurrentPage = System.Math.Max(0, aPageIndex);
    }
}
