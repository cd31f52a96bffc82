/// <summary>
/// A level's quests (LoadJsonQuest.quest); the win screen reads them (its entries come with the
/// gameplay scene).
/// </summary>
public class QuestList
{
}
