/*
 * Bubble ad payload: a group id under key "1" and the ad list under "2".
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public class BubbleAdResponse
    {
        // Id
        [JsonProperty("1")]
        public string GroupId { get; set; }

        [JsonProperty("2")]
        public List<BubbleAdData> ListAdData { get; set; }
    }
}
