/*
 * Maps the link code reply body: the code handed to the listener, and its expires_in value as
 * given by the server.
 */
using Newtonsoft.Json;
using System;

namespace ALLATRO.Sdk.Services.Authentication
{
    public class LinkCodeResponse
    {
        [JsonProperty("code")]
        public String code
        {
            get; set;
        }

        [JsonProperty("expires_in")]
        public long expireTime
        {
            get; set;
        }
    }

}
