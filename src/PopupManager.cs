using UnityEngine;

/// <summary>
/// The menu's general popup. isHideUpgradeItem marks that the shop hid the item info panel, so leaving
/// the shop shows it again.
/// </summary>
public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    public GameObject popup;
    public bool isHideUpgradeItem;

    private void Awake()
    {
        instance = this;
    }
}
