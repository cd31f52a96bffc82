using UnityEngine;

/// <summary>
/// The item upgrade panel (missiles, crew, shields). isClick is set while an upgrade is being applied,
/// so Back leaves the panel open meanwhile.
/// </summary>
public class UIUpgradeItem : MonoBehaviour
{
    public static UIUpgradeItem instance;

    public bool isClick;

    private void Awake()
    {
        instance = this;
    }
}
