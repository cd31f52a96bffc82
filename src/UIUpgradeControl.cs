using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The plane upgrade screen: it shows the chosen plane, the time left of a running upgrade and, while one
/// runs, the waiting group; ChangeUgrade ends an upgrade on this screen.
/// </summary>
public class UIUpgradeControl : MonoBehaviour
{
    public static UIUpgradeControl instance;

    public Text txtTimeUpgrade;
    public GameObject groupWaitUpgrade;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>Shows the chosen plane among the menu's upgrade-screen planes (MenuEventListener.mainUpdate).</summary>
    public void SetAnimationMain()
    {
        GameObject[] planes = MenuEventListener.instance.mainUpdate;
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i].SetActive(i == (int)Constants.currentPlane - 1);
        }
    }

    /// <summary>
    /// Raises the upgrading plane one level and plays the menu's upgrade effect. The plane is read before
    /// the first wait: the caller clears the upgrading plane right after starting this.
    /// </summary>
    public IEnumerator ChangeUgrade()
    {
        int plane = Constants.GetPlaneUpgrading() - 1;
        Constants.SetLevelPlane(plane, Constants.GetLevelPlane(plane) + 1);
        MenuEventListener.instance.CheckActive();
        IndexPlaneUpdate.instance.SetInfoIndex();
        MenuEventListener.instance.upgradeExplosion.SetActive(true);
        yield return MenuEventListener.instance.WaitHideEff();
    }
}
