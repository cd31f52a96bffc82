namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// Interstitial ads, reached through SdkManager.Instance.AdsManager.
    /// </summary>
    public interface IAdsManager : IG2Service
    {
        void LoadInterstitial(int slot, bool isShow);

        /// <summary>Closes a showing ad; true when the back press was used for that.</summary>
        bool OnBack();
    }
}
