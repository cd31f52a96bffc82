using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the invite-friends list: the friend's name and avatar, and the toggle that chooses them.
/// </summary>
public class ItemInviteRandom : MonoBehaviour
{
    public Toggle btToggle;
    public new Text name;
    public Image avatar;
}
