using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The share panel of the win screen; UpdateText shows the run's gold and crystals that a share doubles.
/// </summary>
public class PanelShareImage : MonoBehaviour
{
    public static PanelShareImage instance;

    public Text txtCoin, txtCrystal;

    private void Awake()
    {
        instance = this;
    }

    public void UpdateText()
    {
        txtCoin.text = Constants.currentCoin.ToString();
        txtCrystal.text = Constants.currentCrystal.ToString();
    }
}
