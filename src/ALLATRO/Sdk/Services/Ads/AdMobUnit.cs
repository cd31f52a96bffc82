/*
 * Serializable set of banner, interstitial and rewarded ad unit ids.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    [System.Serializable]
    public class AdMobUnit
    {
        public string bannerAdUnit;
        public string interstitialAdUnit;
        public string rewardedAdUnit;
    }
}
