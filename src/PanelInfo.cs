using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player info panel: the signed-in player's name and avatar.
/// </summary>
public class PanelInfo : MonoBehaviour
{
    public static PanelInfo instance;

    public Text namePlayer;
    public Image imgAvatar;

    private void Awake()
    {
        instance = this;
    }
}
