using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's plane in a run: its upgrade level (a finished upgrade sets it) and attack from the chosen
/// plane, its energy (its health, shown on energyBar), whether its guns and rockets fire, its attack speed
/// and its collider (given by its skeleton, SpineCharacter).
/// </summary>
public class MyPlaneController : MonoBehaviour
{
    public static MyPlaneController instance;

    public int level;
    public int att;
    public float energy;
    public float totalEnergy;
    public float speedAttack = 1f;
    public bool isFire = true;
    public bool fireRocket;
    public Image energyBar;
    [System.NonSerialized]
    public CapsuleCollider2D colliderPlayer;

    private void Awake()
    {
        instance = this;
        level = Constants.GetLevelPlane((int)Constants.currentPlane - 1);
        att = Constants.attackPlane.Value;
        energy = totalEnergy = Constants.energyPlane.Value;
    }

    /// <summary>Shows the energy left; lost is what was just taken (negative when given back), already counted in energy.</summary>
    public void UpdateEnergy(float lost)
    {
        energyBar.fillAmount = energy / totalEnergy;
    }
}
