/*
 * Value pair of a URL and an impression count, filled through the constructor.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public struct BlacklistData
    {
        public string url;
        public int impressions;

        public BlacklistData(string url, int impressions)
        {
            this.url = url;
            this.impressions = impressions;
        }
    };

}
