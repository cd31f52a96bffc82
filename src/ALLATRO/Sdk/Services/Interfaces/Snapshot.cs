using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// One saved copy of a player's data, as cached locally and stored on the server.
    /// </summary>
    public class Snapshot
    {
        [JsonProperty("user_id")]
        public long userId;

        [JsonProperty("player_id")]
        public int playerId;

        [JsonProperty("data")]
        public object data;

        [JsonProperty("version")]
        public long version;

        /// <summary>True when the snapshot belongs to this user and player.</summary>
        public bool IsValid(long userId, int playerId)
        {
            return this.userId == userId && this.playerId == playerId;
        }
    }
}
