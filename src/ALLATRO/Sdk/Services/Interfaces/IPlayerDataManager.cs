using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// Cloud save of the player's data, reached through SdkManager.Instance.PlayerDataManager.
    /// </summary>
    public interface IPlayerDataManager : IG2Service
    {
        void RegisterListener(Action<int, object> onLoad, Action<int> onSave, Action<object, object> onDataConflict);

        void Initialize(int playerId = 0);

        void LoadPlayerData();

        void SavePlayerData(object playerData);

        void ResolveConflict(DataId selectedData);
    }
}
