/*
 * Holds one more-game ad entry parsed from JSON keyed "1" to "8", which MoreGameItem reads for
 * images, texts and ids. The JsonProperty digits, not the property names, fix the wire format, so
 * changing one breaks parsing of payloads stored or sent with the old key.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public class MoreGameData
    {
        // BackgroundUrl
        [JsonProperty("1")]
        public string BackgroundUrl { get; set; }

        // IconUrl
        [JsonProperty("2")]
        public string IconUrl { get; set; }

        // StoreUrl
        [JsonProperty("3")]
        public string StoreUrl { get; set; }

        // Id
        [JsonProperty("4")]
        public string GetId { get; set; }

        // Name
        [JsonProperty("5")]
        public string Name { get; set; }

        // Description
        [JsonProperty("6")]
        public string Description { get; set; }

        // BundleId
        [JsonProperty("7")]
        public string BundleId { get; set; }

        // Reward
        [JsonProperty("8")]
        public int Reward { get; set; }
    }
}
