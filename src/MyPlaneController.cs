using UnityEngine;

/// <summary>
/// The player's plane in a run; level is the plane's upgrade level (a finished upgrade sets it).
/// </summary>
public class MyPlaneController : MonoBehaviour
{
    public static MyPlaneController instance;

    public int level;

    private void Awake()
    {
        instance = this;
    }
}
