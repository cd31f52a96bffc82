using System.Collections.Generic;

/// <summary>
/// The stages (index = stage number - 1) with the cards each drops (LoadJson.dropCard).
/// </summary>
public class DropCardTable
{
    public List<StageDropCard> stageList;
}
