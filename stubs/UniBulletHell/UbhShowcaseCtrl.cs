// Stand-in for UniBulletHell's showcase controller as the game uses it: a list of bullet pattern objects,
// each switched on (it fires) and off by its index.
using UnityEngine;

public class UbhShowcaseCtrl : MonoBehaviour
{
    public static UbhShowcaseCtrl instance;

    public GameObject[] _GoShotCtrlList;

    private void Awake()
    {
        instance = this;
    }

    public void ShotUbh(int index)
    {
        _GoShotCtrlList[index].SetActive(true);
    }

    public void StopUbhShot(int index)
    {
        _GoShotCtrlList[index].SetActive(false);
    }
}
