using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's screen controller. It starts a run: not won or lost, nothing destroyed, no gold or
/// crystals collected (nor doubled by a share), Boss 3 at its wings, no revive,
/// the damage of rockets and support planes from their upgrade levels, and the level's difficulty
/// (indexHard: mini-boss health grows a tenth of the table value a level). It holds each plane's support
/// planes (index plane number - 1), the right canvas of item and skill buttons and the tutorial (TutorialManager,
/// shown on level 1 only) with its skip button. The menu group only asks whether it exists (a share made during
/// a run doubles the run's reward).
/// </summary>
public class GamePlayEventListener : MonoBehaviour
{
    public static GamePlayEventListener instance;

    public GameObject[] supportPlane;
    public float indexHard;
    public GameObject RightCanvas;
    public Button btnSkipTutorial;
    public GameObject tutorial;

    private void Awake()
    {
        instance = this;
        Constants.won = false;
        Constants.lose = false;
        Constants.totalHit.Value = 0;
        Constants.currentCoin = 0;
        Constants.currentCrystal = 0;
        Constants.isX2Reward = false;
        Constants.boss3State = 1;
        Constants.countSaveMe = 0;
        Constants.dmgRocket = 100 * Constants.GetLevelMissile();
        Constants.dmgSupport = 10 * Constants.GetLevelSupport();
        indexHard = 1f + 0.1f * ((int)Constants.currentLevel - 1);
        tutorial.SetActive(Constants.currentLevel == Constants.Level.Level1);
    }
}
