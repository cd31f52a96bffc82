using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level select screen: a button per level (open up to one past the highest level completed), the
/// chosen level's panel with the fight button that starts it, and the player's gold, crystals and energy
/// (UpdateText).
/// </summary>
public class SelectLevelControl : MonoBehaviour
{
    public static SelectLevelControl instance;

    public Text txtCoin, txtCrystal, txtEnergy;
    /// <summary>Level i + 1 at index i.</summary>
    public Button[] btnLevel;
    public GameObject panelLevel;
    public Text txtLevel;
    public Button btnFight;

    private int level;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        UpdateText();
        for (int i = 0; i < btnLevel.Length; i++)
        {
            int chosen = i + 1;
            btnLevel[i].interactable = chosen <= Constants.GetLevelCompleted() + 1;
            btnLevel[i].onClick.AddListener(() => LevelClick(chosen));
        }
        btnFight.onClick.AddListener(FightClick);
        // The buttons the menu tutorials raise on this screen.
        UITutorialController tutorial = UITutorialController.instance;
        tutorial.btnLevel1 = btnLevel[0].gameObject;
        tutorial.btnLevel3 = btnLevel[2].gameObject;
        tutorial.btnLevel4 = btnLevel[3].gameObject;
        tutorial.btnFightLevel1 = tutorial.btnFightLevel3 = tutorial.btnFightLevel4 = btnFight.gameObject;
        // The first tutorial goes on here: level 1, then its fight button, then done.
        TutorialController.instance.CheckTutorialFirst();
    }

    public void UpdateText()
    {
        txtCoin.text = Constants.GetGold().ToString();
        txtCrystal.text = Constants.GetCrystal().ToString();
        txtEnergy.text = Constants.GetEnergy().ToString();
    }

    private void LevelClick(int chosen)
    {
        level = chosen;
        txtLevel.text = "LEVEL " + level;
        panelLevel.SetActive(true);
        TutorialController.instance.CheckTutorialFirst();
    }

    /// <summary>Starts the chosen level as the menu's trial run starts its own: its quests, then the gameplay scene through Loading.</summary>
    private void FightClick()
    {
        Constants.currentLevel.Value = level;
        Constants.levelLose = level;
        LoadJsonQuest.instance.LoadJsonDataQuest("QuestLevel" + level);
        TutorialController.instance.CheckTutorialFirst();
        LoadingScreen.SCENE = "GamePlay";
        Application.LoadLevel("Loading");
    }
}
