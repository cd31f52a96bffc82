/*
 * Holds one bubble ad entry parsed from JSON whose keys are the digits "1" to "5", so those
 * digits, not the property names, fix the wire format.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public class BubbleAdData
    {
        // ImgUrl
        [JsonProperty("1")]
        public string ImgUrl { get; set; }

        // StoreUrl
        [JsonProperty("2")]
        public string StoreUrl { get; set; }

        // Id
        [JsonProperty("3")]
        public string GetId { get; set; }

        // BundleId
        [JsonProperty("4")]
        public string BundleId { get; set; }

        // Reward
        [JsonProperty("5")]
        public int Reward { get; set; }
    }
}
