using UnityEngine;

/// <summary>
/// The gameplay scene's screen controller. The menu group only asks whether it exists (a share made
/// during a run doubles the run's reward).
/// </summary>
public class GamePlayEventListener : MonoBehaviour
{
    public static GamePlayEventListener instance;

    private void Awake()
    {
        instance = this;
    }
}
