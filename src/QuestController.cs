using UnityEngine;

/// <summary>
/// The level's quests at the end of a run: SaveQuest stores a quest of the level as done when the run
/// destroyed the enemies it asks (Constants.totalHit), and starReceived counts the done quests that give a star.
/// </summary>
public class QuestController : MonoBehaviour
{
    public static QuestController instance;

    public int starReceived;

    private void Awake()
    {
        instance = this;
    }

    public void SaveQuest(int id, int detail)
    {
        if (Constants.totalHit.Value < detail)
        {
            return;
        }
        PlayerPrefs.SetInt("quest_" + (int)Constants.currentLevel + "_" + id, 1);
        if (LoadJsonQuest.instance.quest.listQuest[id - 1].rewardInfo == "star")
        {
            starReceived++;
        }
    }
}
