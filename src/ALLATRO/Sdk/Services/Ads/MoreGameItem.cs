/*
 * Shows one more-game entry as a card. SetItem copies the ad's ids and reward, asks the manager's
 * ImageLoader for the background and icon, and fills the name and description texts. OpenGame
 * reports the tap to MoreGameManager.ClickAd with the ad's GetId, so SetItem must run first.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace ALLATRO.Sdk.Services.Ads
{
    public class MoreGameItem : MonoBehaviour
    {
        public Button btPlay;
        public Text textButton;
        public Image imageBackground;
        public Image imageIcon;
        public Image imageCoin;
        public Text txtName;
        public Text txtDesc;

        private string adGetId;
        private string bundleId;
        private int reward;
        private MoreGameManager moreGameManager;
        private Sprite spriteCoin;

        public void SetItem(MoreGameData ad, Sprite spriteCoin, MoreGameManager g2AdsManager)
        {
            this.adGetId = ad.GetId;
            this.moreGameManager = g2AdsManager;
            this.spriteCoin = spriteCoin;
            this.reward = ad.Reward;
            this.bundleId = ad.BundleId;
            // A background is requested only when a URL is given; otherwise imageBackground keeps
            // the sprite it already has.
            if (!string.IsNullOrEmpty(ad.BackgroundUrl))
            {
                g2AdsManager.imageLoader.GetImage(ad.BundleId,
                ad.BackgroundUrl, AdEnums.ImageType.MORE_GAME_BACKGROUND, imageBackground);
            }
            g2AdsManager.imageLoader.GetImage(ad.BundleId,
                ad.IconUrl, AdEnums.ImageType.MORE_GAME_ICON, imageIcon);

            txtName.text = ad.Name;
            txtDesc.text = ad.Description;
        }

        public void OpenGame()
        {
            // Passes the ad's GetId, not its bundle id as BubbleAdItem does.
            moreGameManager.ClickAd(adGetId);
        }
    }
}
