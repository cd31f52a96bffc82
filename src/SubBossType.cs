/// <summary>
/// The mini-boss's two kinds (NPCMain1Controll.SetInfo): their stats are enemy 10 and 11 of the enemy table.
/// </summary>
public enum SubBossType
{
    SubBoss1,
    SubBoss2
}
