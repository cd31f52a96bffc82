using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chosen plane's attack, defence and energy at its level, on the menu.
/// </summary>
public class IndexPlane : MonoBehaviour
{
    public static IndexPlane instance;

    public Text txtAttack, txtDefend, txtEnergyPlane;

    private void Awake()
    {
        instance = this;
    }

    public void SetInfoIndex()
    {
        int level = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
        txtAttack.text = LoadJsonUpgrade.instance.GetAttackPlaneByLevel(level).ToString();
        txtDefend.text = LoadJsonUpgrade.instance.GetDefendPlaneByLevel(level).ToString();
        txtEnergyPlane.text = LoadJsonUpgrade.instance.GetEnergyPlaneByLevel(level).ToString();
    }
}
