using UnityEngine;

/// <summary>
/// The menu's plane scroller (MenuEventListener.planeScroller); the menu holds it but calls nothing on it.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
}
