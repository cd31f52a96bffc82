using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu tutorials' overlay: the dark panel, the hint panels and texts of each step, and the buttons
/// TutorialController raises above the dark panel. It lives with TutorialController across scenes;
/// GetObjectTutorial takes the buttons of the menu that has just opened.
/// </summary>
public class UITutorialController : MonoBehaviour
{
    public static UITutorialController instance;

    public GameObject panelDark;
    public GameObject[] stepTutorialFirst;
    public GameObject[] stepTutorialLevel2;
    public GameObject[] stepTutorialLevel3;
    public Text[] txtFirst;
    public Text[] txtUpgradeItem;
    public Text[] txtUpgradePlane;

    // The buttons of the scene that is open, not of this overlay's own scene: the menu's are taken by
    // GetObjectTutorial, the level select's when it opens.
    [System.NonSerialized]
    public GameObject btnFight, btnFight2, btnFight3, btnInfo, btnMissile, btnUpgradeMissile, btnCloseInfo, btnUpgrade, btnUpgradeGold,
        btnCloseUpgrade, btnLevel1, btnFightLevel1, btnLevel3, btnFightLevel3, btnLevel4, btnFightLevel4;

    private void Awake()
    {
        instance = this;
    }

    public void GetObjectTutorial()
    {
        MenuEventListener menu = MenuEventListener.instance;
        btnFight = menu.fight.gameObject;
        btnFight2 = menu.fight.gameObject;
        btnFight3 = menu.fight.gameObject;
        btnInfo = menu.btnInfo.gameObject;
        btnMissile = menu.tabMissile;
        btnUpgradeMissile = menu.btnUpgradeItem;
        btnCloseInfo = menu.btnCloseInfo;
        btnUpgrade = menu.upgrade.gameObject;
        btnUpgradeGold = menu.btnUpgradeGold;
        btnCloseUpgrade = menu.back.gameObject;
    }
}
