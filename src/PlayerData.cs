/// <summary>
/// The saved game the cloud save hands back (JSON), read into Constants by MenuEventListener.
/// Plane arrays are by plane index 0-11, level arrays by level index 0-59.
/// </summary>
public class PlayerData
{
    public int gold;
    public int crystal;
    public int energy;
    public int rocket;
    public int shield;
    public int support;
    public int levelMissile;
    public int levelSupport;
    public int levelShield;
    public int highScore;
    public int levelCompleted;
    public int[] lockPlane;
    public int[] levelPlane;
    public int[] levelScore;
    public int[] starLevel;
}
