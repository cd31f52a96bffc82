using UnityEngine;

/// <summary>
/// The menu's plane scroller (MenuEventListener.planeScroller): one page per plane. Snapping to a page
/// chooses that plane and refreshes the menu.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
    /// <summary>The page the player swiped to: page i is plane i + 1.</summary>
    public void SetPage(int page)
    {
        Constants.currentPlane.Value = page + 1;
        MenuEventListener.instance.CheckActive();
    }
}
