/*
 * Maps a token payload. TokenController.SaveToCache adds expireTime as seconds to the current
 * time, and keeps userId only when it is positive.
 */
using Newtonsoft.Json;
using System;
namespace ALLATRO.Sdk.Services.Authentication
{
    public class TokenResponse
    {
        [JsonProperty("token")]
        public String accessToken
        {
            get; set;
        }

        [JsonProperty("expires_in")]
        public int expireTime
        {
            get; set;
        }

        [JsonProperty("user_id")]
        public long userId
        {
            get; set;
        }
    }
}
