using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;
using UnityEngine.Advertisements;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// Ads through the ad network. Interstitial slot n is placement "interstitial unit_n".
    /// </summary>
    public class AdManager : MonoBehaviour, IAdsManager
    {
        public static AdManager Instance;

        public AdMobUnit adMobUnit = new AdMobUnit
        {
            bannerAdUnit = "YOUR_BANNER_AD_UNIT",
            interstitialAdUnit = "YOUR_INTERSTITIAL_AD_UNIT",
            rewardedAdUnit = "YOUR_REWARDED_AD_UNIT"
        };

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                SdkManager.Instance.RegisterService(ServiceType.ADVERTISEMENT, this);
            }
            else if (this != Instance)
            {
                Destroy(gameObject);
            }
        }

        public string InterstitialPlacement(int slot)
        {
            return adMobUnit.interstitialAdUnit + "_" + slot;
        }

        public void LoadInterstitial(int slot, bool isShow)
        {
            Advertisement.Load(InterstitialPlacement(slot));
        }

        public bool OnBack()
        {
            return false;
        }
    }
}
