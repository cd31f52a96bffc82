/*
 * Analytics hit description that G2Tracker can embed in an event. The attributes set its JSON
 * field names, and hitType defaults to event.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class GATrackingModel
    {
        [JsonProperty("gaTrackingId")]
        public string trackingId = string.Empty;
        [JsonProperty("gaClientId")]
        public string clientId = string.Empty;
        [JsonProperty("hitType")]
        public string hitType = "event";
        [JsonProperty("category")]
        public string category = string.Empty;
        [JsonProperty("action")]
        public string action = string.Empty;
    }
}
