/*
 * Fetches bubble ads from the SDK's "ads/bubble" endpoint, keeps the last successful body in
 * PlayerPrefs for 15 minutes, and binds the entries to a fixed pool of BubbleAdItem views.
 * LoadBubbleAd uses the cache unless fresh data is forced, and GetAd and GetAdCallback fall back
 * to the cache on network or HTTP failure; either path ends in TakeAdData, which trims the list to
 * the pool size, initializes the items and raises onLoaded. ShowBubbleAd opens the bubble group
 * once data is bound, and dragging a bubble calls ShowAd, which fades in a dim panel and records
 * the ad's id. The panel is left through ClickAd, which opens the store page, or through CloseAd,
 * also reached from OnBack, which breaks the bubbles and fades the panel out; both clear the
 * recorded ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using UnityEngine.UI;
using System.Linq;
using BestHTTP;
using System.Text;

namespace ALLATRO.Sdk.Services.Ads
{
    public class BubbleAdManager : MonoBehaviour, IBubbleAdManager
    {
        public GameObject bubbleGroup;
        public GameObject panelAd;
        public Image imagePanelAd;
        public List<BubbleAdItem> listAdItem = new List<BubbleAdItem>();
        public Transform startPosition;
        /// <summary>
        /// An empty list means no bubble has been dragged since the last close or click, which is
        /// how ShowAd decides to fade the panel in.
        /// </summary>
        private List<string> listGetIdShowed = new List<string>(); // các id mà user đã bấm bung bóng
        public ImageLoader imageLoader;
        private const string pathGetBubbleAd = "ads/bubble";
        public System.Action onLoaded { set; get; }
        public System.Action<int, string> onFailedToLoad { set; get; }
        public System.Action onOpening { set; get; }
        public System.Action onClosed { set; get; }
        public System.Action onLeavingApplication { set; get; }

        /// <summary>
        /// Ads currently bound to the items; it stays null until the first TakeAdData, and ShowAd
        /// and ClickAd look up bundle ids in it.
        /// </summary>
        private BubbleAdResponse cacheBubbleAd;
        /// <summary>
        /// True from GetAd until the callback or a failed send; ShowBubbleAd refuses to open while
        /// it is set.
        /// </summary>
        private bool isAdLoading;
        private const string BUBBLE_CACHE_TIME = "ALLATRO.Sdk.Services.Ads.BubbleAd_cache_time";
        private const string BUBBLE_CACHE = "ALLATRO.Sdk.Services.Ads.BubbleAd_cache";
        /// <summary>
        /// Minutes a stored response stays usable: a body saved at 10:00 is served until just
        /// before 10:15.
        /// </summary>
        private const int BUBBLE_CACHE_TIMEOUT = 15;
        /// <summary>
        /// Target alpha for the dim panel behind dragged bubbles; EnablePanelAd climbs to it in
        /// steps of 0.01.
        /// </summary>
        private const float PANEL_AD_ALPHA = 0.35f;

        private void Awake()
        {
            // Registers with SdkManager under ServiceType.BUBBLE_ADVERTISEMENT; OnDestroy removes
            // the same registration.
            SdkManager.Instance.RegisterService(ServiceType.BUBBLE_ADVERTISEMENT, this);
        }

        private void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.BUBBLE_ADVERTISEMENT, this);
        }

        /// <summary>
        /// Replaces all five callbacks at once; passing null for one silences that event, since
        /// every call uses ?.Invoke.
        /// </summary>
        public void RegisterListener(Action onLoaded, Action<int, string> onFailedToLoad,
            Action onOpened, Action onClosed, Action onLeavingApplication)
        {
            this.onLoaded = onLoaded;
            this.onFailedToLoad = onFailedToLoad;
            this.onOpening = onOpened;
            this.onClosed = onClosed;
            this.onLeavingApplication = onLeavingApplication;
        }

        /// <summary>
        /// Back-button hook: returns true when it consumed the press by closing an open panel; any
        /// exception is swallowed and reported as not handled.
        /// </summary>
        public bool OnBack()
        {
            try
            {
                if (panelAd.activeSelf)
                {
                    CloseAd();
                    return true;
                }
            }
            catch (Exception)
            {

            }
            return false;
        }

        public bool IsBubbleAdShowing()
        {
            return panelAd.activeSelf;
        }

        public bool IsBubbleAdLoading()
        {
            return isAdLoading;
        }

        public void LoadBubbleAd(bool isGetNew = false)
        {
            // Only one request at a time; GetAdCallback, or a failed send, clears the flag.
            if (isAdLoading)
            {
                return;
            }
            // Unless fresh data is forced, a response stored within the last 15 minutes is bound
            // at once and no request is made.
            if (!isGetNew && GetDataFromCache())
                return;
            GetAd();
        }

        /// <summary>
        /// Hàm dùng để hiển thị banner quảng cáo và hiệu ứng tương tác với 
        /// banner quảng cáo này
        /// </summary>
        public void ShowAd(string bundleId)
        {
            // Only the first drag of a session fades the panel in; later drags just record their
            // ad.
            if (listGetIdShowed.Count == 0)
            {
                StartCoroutine(EnablePanelAd());
            }
            // First throws if the bundle id is not in the cached list, so bundleId must come from
            // an item bound by TakeAdData.
            BubbleAdData bubbleAd = cacheBubbleAd.ListAdData.First(a => a.BundleId == bundleId);
            // Ids are kept unique, so dragging the same bubble twice records it once.
            if (!listGetIdShowed.Contains(bubbleAd.GetId))
            {
                listGetIdShowed.Add(bubbleAd.GetId);
            }
        }

        /// <summary>
        /// The panel is activated first so the fade is visible; from alpha 0, about 35 steps of
        /// 0.01 every 0.005 seconds bring it to PANEL_AD_ALPHA.
        /// </summary>
        private IEnumerator EnablePanelAd()
        {
            panelAd.SetActive(true);
            while (imagePanelAd.color.a < PANEL_AD_ALPHA)
            {
                imagePanelAd.color = new Color(0, 0, 0, imagePanelAd.color.a + 0.01f);
                yield return new WaitForSeconds(0.005f);
            }
        }

        /// <summary>
        /// Show panel gồm các banner quảng cáo
        /// </summary>
        public bool ShowBubbleAd()
        {
            try
            {
                // When the group is already open, a load is running, or nothing is bound yet, the
                // caller gets code 0 and a load is started; if an unexpired cache exists, that
                // load binds it at once, so a retry can succeed.
                if (bubbleGroup.activeSelf || isAdLoading || cacheBubbleAd == null)
                {
                    onFailedToLoad?.Invoke(0, "isAdsShowing OR isAdsLoading");
                    LoadBubbleAd();
                    return false;
                }
                else
                {
                    // An empty list returns false here without opening the group.
                    if (cacheBubbleAd.ListAdData.Count == 0)
                    {
                        return false;
                    }
                }
                bubbleGroup.SetActive(true);
                // onOpening fires only after the group is visible.
                onOpening?.Invoke();
                return true;
            }
            catch (Exception e)
            {

            }
            return false;
        }

        /// <summary>
        /// Hides the bubble group without touching the panel, the recorded ids or the cache; it
        /// always returns true.
        /// </summary>
        public bool HideBubbleAd()
        {
            bubbleGroup.SetActive(false);
            return true;
        }

        /// <summary>
        /// Sự kiện bấm vào nút điều hướng sang ứng dụng khác
        /// </summary>
        public void ClickAd(string bundleId)
        {
            // Looks up the ad by bundle id, which throws if it is absent, and sends the user to
            // its store page.
            BubbleAdData bubbleAd = cacheBubbleAd.ListAdData.First(a => a.BundleId == bundleId);
            Application.OpenURL(bubbleAd.StoreUrl);

            onLeavingApplication?.Invoke();
            // This close is immediate: the ids are cleared and the panel is deactivated without
            // the fade CloseAd uses, then every item returns to idle at its start position.
            ResetAd();
            panelAd.SetActive(false);
            for (int i = 0; i < listAdItem.Count; i++)
            {
                listAdItem[i].ResetAd();
            }
        }

        /// <summary>
        /// Đóng quảng cáo
        /// </summary>
        public void CloseAd()
        {
            // Each item's Break starts its own fade only if the item is active, while the panel
            // fade runs on this object; the ids are cleared right away, so the next drag starts a
            // new session.
            onClosed?.Invoke();
            for (int i = 0; i < listAdItem.Count; i++)
            {
                listAdItem[i].Break();
            }
            StartCoroutine(DisablePanelAd());
            ResetAd();
        }

        private IEnumerator DisablePanelAd()
        {
            // Alpha falls to zero in steps of 0.01, and the panel is deactivated only at the end,
            // so OnBack and IsBubbleAdShowing still report it open during the fade.
            while (imagePanelAd.color.a > 0)
            {
                imagePanelAd.color = new Color(0, 0, 0, imagePanelAd.color.a - 0.01f);
                yield return new WaitForSeconds(0.005f);
            }
            panelAd.SetActive(false);
        }

        /// <summary>
        /// Returns true only when both PlayerPrefs keys hold text, the saved time plus 15 minutes
        /// is still later than UTC now, and the stored body parses with a non-empty list; that data
        /// is then bound through TakeAdData.
        /// </summary>
        private bool GetDataFromCache()
        {
            // Kiểm tra thời gian cache time
            string stringCacheTime = PlayerPrefs.GetString(BUBBLE_CACHE_TIME, null);
            string stringCacheResponse = PlayerPrefs.GetString(BUBBLE_CACHE, null);

            if (!string.IsNullOrEmpty(stringCacheTime) && !string.IsNullOrEmpty(stringCacheResponse))
            {
                DateTime time = DateTime.Parse(stringCacheTime);
                // Compare is positive while the expiry lies in the future: saved at 10:00 and
                // checked at 10:14 gives 10:15 > 10:14, so the cache is used; at 10:16 it returns
                // false.
                int checkCacheTime = DateTime.Compare(time.AddMinutes(BUBBLE_CACHE_TIMEOUT), DateTime.UtcNow);

                if (checkCacheTime > 0)
                {
                    // Cache chưa timeout, sử dụng cache
                    ServerResponse<BubbleAdResponse> response = JsonConvert
                        .DeserializeObject<ServerResponse<BubbleAdResponse>>(stringCacheResponse);
                    if (response != null && response.data != null && response.data.ListAdData != null
                        && response.data.ListAdData.Count > 0)
                    {
                        TakeAdData(response.data);
                        return true;
                    }
                }
            }
            return false;
        }

        private void ResetAd()
        {
            listGetIdShowed.Clear();
        }


        private void TakeAdData(BubbleAdResponse bubbleAdResponse)
        {
            // Null or empty input keeps the previous binding and does not raise onLoaded.
            if (bubbleAdResponse == null || bubbleAdResponse.ListAdData == null || bubbleAdResponse.ListAdData.Count == 0)
            {
                return;
            }
            // The list is trimmed from the end to the number of items: 7 ads over 5 items drop the
            // last 2, so every kept ad has a view.
            while (bubbleAdResponse.ListAdData.Count > listAdItem.Count)
            {
                bubbleAdResponse.ListAdData.RemoveAt(bubbleAdResponse.ListAdData.Count - 1);
            }
            cacheBubbleAd = bubbleAdResponse;
            // Items with no ad are deactivated; for example, 3 ads over 5 items leave items 3 and
            // 4 hidden.
            for (int i = 0; i < listAdItem.Count; i++)
            {
                if (i < cacheBubbleAd.ListAdData.Count)
                {
                    BubbleAdData bubbleAd = cacheBubbleAd.ListAdData[i];
                    listAdItem[i].Init(bubbleAd, this, startPosition.localPosition);
                    listAdItem[i].gameObject.SetActive(true);
                }
                else
                {
                    listAdItem[i].gameObject.SetActive(false);
                }
            }
            onLoaded?.Invoke();
        }

        private void GetAd()
        {
            try
            {
                StringBuilder uri = new StringBuilder();

                uri.Append(pathGetBubbleAd);
                // Set before PrepareRequest, so overlapping LoadBubbleAd calls return early.
                isAdLoading = true;

                // PrepareRequest builds the request with GetAdCallback as its handler; when it
                // returns false, nothing is sent and the failure is reported as 400.
                if (SdkManager.Instance.PrepareRequest(uri.ToString(),
          HTTPMethods.Get, GetAdCallback, out HTTPRequest httpRequest))
                {
                    httpRequest.Send();
                }
                else
                {
                    isAdLoading = false;
                    onFailedToLoad?.Invoke(400, "Sdk manager is not initialized");
                }
            }
            catch (Exception e)
            {
                // Any exception while building or sending also clears the flag and reports 400.
                isAdLoading = false;
                onFailedToLoad?.Invoke(400, "Sdk manager is not initialized");
            }
        }

        private void GetAdCallback(HTTPRequest req, HTTPResponse resp)
        {
            // Cleared first, so every path below, including the early returns, allows a new load.
            isAdLoading = false;
            // A null response means no reply arrived; an unexpired cache is bound instead if one
            // exists, otherwise 408 is reported.
            if (resp == null)
            {
                if (!GetDataFromCache())
                    onFailedToLoad?.Invoke(408, "Request Time-out: Network connection problems");
                return;
            }

            if (resp.IsSuccess)
            {
                if (string.IsNullOrEmpty(resp.DataAsText))
                {
                    if (!GetDataFromCache())
                        onFailedToLoad?.Invoke(408, "Request Time-out: Network connection problems");
                }
                else
                {
                    try
                    {
                        ServerResponse<BubbleAdResponse> response = JsonConvert
                            .DeserializeObject<ServerResponse<BubbleAdResponse>>(resp.DataAsText);

                        // A positive code in the body is a server-side error: it is reported, and
                        // neither the cache nor the binding changes.
                        if (response.code > 0)
                        {
                            onFailedToLoad?.Invoke(response.code, "error = " + response.code);
                            return;
                        }

                        // Set cache
                        PlayerPrefs.SetString(BUBBLE_CACHE_TIME, DateTime.UtcNow.ToString());
                        // The raw body is stored, not the parsed object, so GetDataFromCache
                        // parses the same JSON again, and the time saved just above is what its
                        // 15-minute check reads.
                        PlayerPrefs.SetString(BUBBLE_CACHE, resp.DataAsText);
                        TakeAdData(response.data);
                    }
                    catch (Exception e)
                    {
                        // A body that fails to parse, or a binding that throws, is reported with
                        // the HTTP status and the exception text.
                        onFailedToLoad?.Invoke(resp.StatusCode, "Exception " + e);
                    }
                }
            }
            else
            {
                // HTTP errors also fall back to an unexpired cache before reporting the status and
                // message.
                if (!GetDataFromCache())
                    onFailedToLoad?.Invoke(resp.StatusCode, resp.Message);
            }
        }
    }
}
