/*
 * Routes, header values and cache key prefixes for player data. Loading and saving share one
 * route. The cache key prefixes have the user id appended in LocalDataController.Load.
 */
namespace ALLATRO.Sdk.Services.PlayerData
{
    public class PlayerDataConstants
    {
        public const string LOAD_PLAYER_DATA_ROUTE = "player";

        public const string SAVE_PLAYER_DATA_ROUTE = "player";

        public const string CONTENT_TYPE_KEY = "Content-Type";

        public const string CONTENT_TYPE_VALUE = "application/json";

        public const string CACHED_PLAYER_DATA_KEY = "ALLATRO.Sdk.Services.PlayerData_";

        public const string IS_LOCAL_DATA_CHANGED_KEY = "ALLATRO.Sdk.Services.PlayerData_IsLocalDataChanged_";
    }
}
