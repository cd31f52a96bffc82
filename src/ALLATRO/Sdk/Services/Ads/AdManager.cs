using System;
using System.Collections.Generic;
using System.Linq;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;
using UnityEngine.Advertisements;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// Interstitial and rewarded ads through the ad network. Interstitial slot n is placement
    /// "interstitial unit_n"; the rewarded video is loaded at start and again after each video.
    /// </summary>
    public class AdManager : MonoBehaviour, IAdsManager
    {
        /// <summary>What a finished video pays to showCircleReward's callback.</summary>
        private const int VIDEO_REWARD = 1;

        public static AdManager Instance;

        public AdMobUnit adMobUnit = new AdMobUnit
        {
            bannerAdUnit = "YOUR_BANNER_AD_UNIT",
            interstitialAdUnit = "YOUR_INTERSTITIAL_AD_UNIT",
            rewardedAdUnit = "YOUR_REWARDED_AD_UNIT"
        };

        /// <summary>
        /// The steps of the circle at which showCircleInterstitial shows an ad (remote config
        /// step_show_ads). The circle counts the calls from step 0 to the largest step, then again.
        /// </summary>
        public List<int> listStepShow = new List<int> { 0, 1, 2 };

        private readonly List<int> interstitialSlots = new List<int>();
        private int circleStep;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                SdkManager.Instance.RegisterService(ServiceType.ADVERTISEMENT, this);
                Advertisement.Load(adMobUnit.rewardedAdUnit);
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
            if (!interstitialSlots.Contains(slot))
            {
                interstitialSlots.Add(slot);
            }
            Advertisement.Load(InterstitialPlacement(slot));
            if (isShow)
            {
                Advertisement.Show(InterstitialPlacement(slot));
            }
        }

        /// <summary>
        /// Takes the next step of the circle; at a step of listStepShow shows the first loaded
        /// interstitial, and with isLoadNext loads its slot again for a later step.
        /// </summary>
        public void showCircleInterstitial(bool isLoadNext)
        {
            if (listStepShow.Count == 0)
            {
                return;
            }
            int step = circleStep % Math.Max(1, listStepShow.Max() + 1);
            circleStep = step + 1;
            if (!listStepShow.Contains(step))
            {
                return;
            }
            foreach (int slot in interstitialSlots)
            {
                if (Advertisement.Show(InterstitialPlacement(slot)))
                {
                    if (isLoadNext)
                    {
                        Advertisement.Load(InterstitialPlacement(slot));
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Plays the rewarded video; onReward gets the reward when it ends. False when no video is
        /// loaded.
        /// </summary>
        public bool showCircleReward(Action<int> onReward)
        {
            return Advertisement.ShowRewardedVideo(adMobUnit.rewardedAdUnit, () =>
            {
                Advertisement.Load(adMobUnit.rewardedAdUnit);
                if (onReward != null)
                {
                    onReward(VIDEO_REWARD);
                }
            });
        }

        /// <summary>
        /// Closes the ad on screen; true when the back press was used for that.
        /// </summary>
        public bool OnBack()
        {
            if (!Advertisement.isShowing)
            {
                return false;
            }
            Advertisement.Close();
            return true;
        }
    }
}
