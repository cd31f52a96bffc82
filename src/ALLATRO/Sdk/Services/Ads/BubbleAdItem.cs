/*
 * Displays one bubble ad as a draggable Spine bubble holding the ad's icon. BubbleAdManager binds
 * it through Init with the ad data and a start position. Starting a drag reports the ad to the
 * manager through ShowAd and lets the bubble follow the pointer outside its layout, and ClickAd
 * forwards the bundle id to the manager. Break plays the break animation and fades the icon out,
 * and ResetAd then brings the bubble back to idle at its start position.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using System;

namespace ALLATRO.Sdk.Services.Ads
{
    public class BubbleAdItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Image icon;
        public SkeletonGraphic skeletonGraphic;
        public GameObject thisGameObject;
        public Transform thisTransform;
        public CanvasGroup canvasGroup;
        public LayoutElement layoutElement;
        private Vector2 lastPosition;
        private BubbleAdManager bubbleAdManager;
        /// <summary>
        /// Key the manager uses to find this item's ad in its cached list.
        /// </summary>
        private string bundleId;
        /// <summary>
        /// Local position that Init and ResetAd return the item to; the manager supplies its
        /// startPosition transform's local position.
        /// </summary>
        private Vector2 startPosition;

        public void Init(BubbleAdData ad, BubbleAdManager bubbleAdManager, Vector2 startPosition)
        {
            bundleId = ad.BundleId;

            this.bubbleAdManager = bubbleAdManager;
            this.startPosition = startPosition;
            bubbleAdManager.imageLoader.GetImage(ad.BundleId,
                ad.ImgUrl, AdEnums.ImageType.BUBBLE, icon);

            skeletonGraphic.startingAnimation = "idle";
            skeletonGraphic.startingLoop = true;
            // Each bubble idles at its own random speed between 0.7 and 1.
            skeletonGraphic.timeScale = UnityEngine.Random.Range(0.7f, 1f);
            // Initialize(true) reinitializes the skeleton so the starting animation set above is
            // applied.
            skeletonGraphic.Initialize(true);

            // Full opacity, which undoes any fade left by HideBubble.
            icon.color = Color.white;
            thisTransform.localPosition = startPosition;
        }

        public void ClickAd()
        {
            bubbleAdManager.ClickAd(bundleId);
        }

        public void ResetAd()
        {
            skeletonGraphic.startingAnimation = "idle";
            skeletonGraphic.startingLoop = true;
            skeletonGraphic.Initialize(true);
            thisTransform.localPosition = startPosition;
            icon.color = new Color(1f, 1f, 1f, 1f);
        }

        public void Break()
        {
            // Coroutines cannot start on an inactive object, so hidden bubbles are skipped and
            // left as they are.
            if (thisGameObject.activeInHierarchy)
            {
                skeletonGraphic.startingAnimation = "break";
                skeletonGraphic.startingLoop = false;
                skeletonGraphic.Initialize(true);

                StartCoroutine(HideBubble());
            }
        }

        private System.Collections.IEnumerator HideBubble()
        {
            // Alpha drops by 0.02 every 0.01 seconds, about 50 steps from full; after a 1-second
            // pause the item returns to idle at its start position.
            while (icon.color.a > 0)
            {
                icon.color = new Color(1f, 1f, 1f, icon.color.a - 0.02f);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(1f);
            ResetAd();
        }

        private bool start = true;

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Starting a drag counts as showing the ad: the manager records it and dims the screen
            // on the first drag.
            bubbleAdManager.ShowAd(bundleId);
            // Raycasts pass through the dragged bubble, and it leaves layout control so it can
            // follow the pointer freely.
            canvasGroup.blocksRaycasts = false;
            layoutElement.ignoreLayout = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Sets the world position straight from Input.mousePosition, a screen-space point.
            thisTransform.position = Input.mousePosition;
            lastPosition = thisTransform.position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // On release the bubble takes raycasts again and is handed back to its layout group.
            canvasGroup.blocksRaycasts = true;
            layoutElement.ignoreLayout = false;
        }
    }
}
