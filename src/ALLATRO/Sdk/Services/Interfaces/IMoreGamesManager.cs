using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// The more-games panel, reached through SdkManager.Instance.MoreGamesManager.
    /// </summary>
    public interface IMoreGamesManager : IG2Service
    {
        void RegisterListener(Action onLoaded, Action<int, string> onFailedToLoad, Action onOpened, Action onClosed,
            Action onLeavingApplication, Action<int> onReward);

        void LoadMoreGames(int page, int count, bool isGetNew);

        void ShowMoreGames();

        /// <summary>Closes the panel if it is showing; true when the back press was used for that.</summary>
        bool OnBack();
    }
}
