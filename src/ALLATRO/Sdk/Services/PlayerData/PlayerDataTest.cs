/*
 * Sample save record with a single field, serialized under the key level_max.
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.PlayerData
{
    public class PlayerDataTest
    {
        [JsonProperty("level_max")]
        public int LevelMax
        {
            get; set;
        }
    }
}
