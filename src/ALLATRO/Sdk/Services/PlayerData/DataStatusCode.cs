/*
 * Status codes handed to player data listeners. The values 400 and 408 match those the
 * authentication helpers report for bad requests and lost connections.
 */
namespace ALLATRO.Sdk.Services.PlayerData
{
    public class DataStatusCode
    {
        //Success status code
        public const int SUCCESS = 0;

        //Pending
        public const int NOT_INITIALIZED = 1;

        public const int INVALID_PARAMS = 400;

        public const int NETWORK_ERROR = 408;

        public const int DATA_NOT_FOUND = 4001;

        public const int DATA_INVALID = 4002;

        public const int DATA_CONFLICT = 4003;

        public const int DATA_SAVE_FAILED = 4004;
    }
}
