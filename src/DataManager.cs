using ALLATRO.Sdk.Services.Manager;

/// <summary>
/// The game's saved data: LoadData loads the cloud save through the SDK, whose answer reaches the menu's
/// load listener (MenuEventListener.OnLoad).
/// </summary>
public class DataManager : Singleton<DataManager>
{
    public void LoadData()
    {
        SdkManager.Instance.PlayerDataManager.LoadPlayerData();
    }
}
