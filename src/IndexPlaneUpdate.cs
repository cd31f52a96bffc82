using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade screen's figures: the chosen plane's level, and its attack, defence and energy now and
/// after the next upgrade ("12 > 14").
/// </summary>
public class IndexPlaneUpdate : MonoBehaviour
{
    public static IndexPlaneUpdate instance;

    public Text txtLevelUpdate, txtAttackUpdate, txtDefendUpdate, txtEnergyUpdate;

    private void Awake()
    {
        instance = this;
    }

    public void SetInfoIndex()
    {
        int level = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
        txtLevelUpdate.text = "Lv." + level;
        txtAttackUpdate.text = NowAndNext(LoadJsonUpgrade.instance.GetAttackPlaneByLevel, level);
        txtDefendUpdate.text = NowAndNext(LoadJsonUpgrade.instance.GetDefendPlaneByLevel, level);
        txtEnergyUpdate.text = NowAndNext(LoadJsonUpgrade.instance.GetEnergyPlaneByLevel, level);
    }

    private static string NowAndNext(Func<int, int> byLevel, int level)
    {
        return byLevel(level) + " > " + byLevel(level + 1);
    }
}
