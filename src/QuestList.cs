using System.Collections.Generic;

/// <summary>
/// A level's quests (LoadJsonQuest.quest); the win screen saves each and counts those that give a star.
/// </summary>
public class QuestList
{
    public List<Quest> listQuest;
}
