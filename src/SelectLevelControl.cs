using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level select screen; UpdateText shows the player's gold, crystals and energy.
/// </summary>
public class SelectLevelControl : MonoBehaviour
{
    public static SelectLevelControl instance;

    public Text txtCoin, txtCrystal, txtEnergy;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        txtCoin.text = Constants.GetGold().ToString();
        txtCrystal.text = Constants.GetCrystal().ToString();
        txtEnergy.text = Constants.GetEnergy().ToString();
    }
}
