/*
 * Shows a panel of other games fetched from the SDK server. Awake keeps the first instance across
 * scenes and registers it as the MORE_GAMES service. Callers register callbacks with
 * RegisterListener, then call LoadMoreGames, which sends one request at a time through
 * SdkManager.PrepareRequest; its callback keeps the list and fills the row items. ShowMoreGames
 * opens the panel only once a non-empty list is kept, a row's ClickAd opens the store page and
 * pays the reward, and OnBack closes the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// The more-games panel: the maker's other games from the SDK server, one row each. Opening a
    /// game's store page pays the game's reward.
    /// </summary>
    public class MoreGameManager : MonoBehaviour, IMoreGamesManager
    {
        private static MoreGameManager instance;
        public GameObject panelMoreGame;
        public List<MoreGameItem> listItem = new List<MoreGameItem>();
        public Sprite spriteCoin;
        public ImageLoader imageLoader;
        /// <summary>
        /// Path relative to the SDK server URL; page and count are appended as a query string.
        /// </summary>
        private const string pathGetMoreGame = "ads/moregame";

        private Action onLoaded;
        private Action<int, string> onFailedToLoad;
        private Action onOpened;
        private Action onClosed;
        private Action onLeavingApplication;
        private Action<int> onReward;

        /// <summary>
        /// Null until the first successful load; each later load replaces it rather than merging.
        /// </summary>
        private List<MoreGameData> listMoreGame;
        /// <summary>
        /// Set while a request is out and cleared first in the callback whatever the outcome, so a
        /// failed request still allows the next load.
        /// </summary>
        private bool isLoading;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
                SdkManager.Instance.RegisterService(ServiceType.MORE_GAMES, this);
            }
            else if (this != instance)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Each call replaces all six callbacks; any of them may be null, since every call uses
        /// ?.Invoke.
        /// </summary>
        public void RegisterListener(Action onLoaded, Action<int, string> onFailedToLoad, Action onOpened, Action onClosed,
            Action onLeavingApplication, Action<int> onReward)
        {
            this.onLoaded = onLoaded;
            this.onFailedToLoad = onFailedToLoad;
            this.onOpened = onOpened;
            this.onClosed = onClosed;
            this.onLeavingApplication = onLeavingApplication;
            this.onReward = onReward;
        }

        /// <summary>
        /// Fetches page of count games (all of them when count is 0) and fills the rows, unless a list
        /// is already loaded and isGetNew is false.
        /// </summary>
        public void LoadMoreGames(int page, int count, bool isGetNew)
        {
            // A second call during a request is dropped without any callback.
            if (isLoading)
            {
                return;
            }
            // With a kept list and isGetNew false, the rows keep what the last load set and
            // onLoaded fires at once.
            if (!isGetNew && listMoreGame != null)
            {
                onLoaded?.Invoke();
                return;
            }
            if (SdkManager.Instance.PrepareRequest(pathGetMoreGame + "?page=" + page + "&count=" + count,
                HTTPMethods.Get, LoadMoreGamesCallback, out HTTPRequest httpRequest))
            {
                isLoading = true;
                httpRequest.Send();
            }
            else
            {
                // PrepareRequest refuses when the client or secret key is empty, reported here as
                // code 400.
                onFailedToLoad?.Invoke(400, "Sdk manager is not initialized");
            }
        }

        private void LoadMoreGamesCallback(HTTPRequest req, HTTPResponse resp)
        {
            isLoading = false;
            if (resp == null)
            {
                // A null response is reported as a 408 time-out.
                onFailedToLoad?.Invoke(408, "Request Time-out: Network connection problems");
                return;
            }
            if (!resp.IsSuccess)
            {
                onFailedToLoad?.Invoke(resp.StatusCode, resp.Message);
                return;
            }
            ServerResponse<List<MoreGameData>> response = JsonConvert
                .DeserializeObject<ServerResponse<List<MoreGameData>>>(resp.DataAsText);
            // The HTTP call can succeed while the server's own code reports an error; that code is
            // passed on.
            if (!response.IsSuccess())
            {
                onFailedToLoad?.Invoke(response.code, "error = " + response.code);
                return;
            }
            // A null payload becomes an empty list, which hides every row and makes ShowMoreGames
            // report a failure.
            listMoreGame = response.data ?? new List<MoreGameData>();
            // Rows with no game are hidden; games beyond the rows are not shown.
            for (int i = 0; i < listItem.Count; i++)
            {
                // For example, with 5 rows and 3 games, rows 0 to 2 get games and rows 3 and 4 are
                // hidden.
                if (i < listMoreGame.Count)
                {
                    listItem[i].SetItem(listMoreGame[i], spriteCoin, this);
                    listItem[i].gameObject.SetActive(true);
                }
                else
                {
                    listItem[i].gameObject.SetActive(false);
                }
            }
            onLoaded?.Invoke();
        }

        /// <summary>
        /// Opens the panel; with no game loaded, reports the failure instead.
        /// </summary>
        public void ShowMoreGames()
        {
            // An empty list counts as not loaded; code 0 sets this local failure apart from HTTP
            // codes.
            if (listMoreGame == null || listMoreGame.Count == 0)
            {
                onFailedToLoad?.Invoke(0, "No more games loaded");
                return;
            }
            panelMoreGame.SetActive(true);
            onOpened?.Invoke();
        }

        /// <summary>
        /// A row's play button: opens the game's store page and pays the game's reward.
        /// </summary>
        public void ClickAd(string getId)
        {
            // Needs a loaded list that holds getId; First throws otherwise.
            MoreGameData game = listMoreGame.First(a => a.GetId == getId);
            Application.OpenURL(game.StoreUrl);
            onLeavingApplication?.Invoke();
            // The reward is paid as soon as the store URL is opened; nothing checks what the
            // player does there.
            onReward?.Invoke(game.Reward);
        }

        public bool OnBack()
        {
            if (!panelMoreGame.activeSelf)
            {
                // False lets the caller use the back press for something else.
                return false;
            }
            panelMoreGame.SetActive(false);
            onClosed?.Invoke();
            return true;
        }
    }
}
