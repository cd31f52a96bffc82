using UnityEngine;

/// <summary>
/// The level offer popup (SocialController.uiLevelOffer) and the menu's button that reopens it.
/// </summary>
public class UIPopupOfferController : MonoBehaviour
{
    public GameObject panelLeveOffer;

    public void CloseOffer()
    {
        panelLeveOffer.SetActive(false);
    }

    /// <summary>Shows the menu's offer button while an offer is on.</summary>
    public void CheckShowBtnOffer()
    {
        MenuEventListener.instance.btnLevelOffer.gameObject.SetActive(PopupOfferController.instance.CurrentOffer() >= 0);
    }
}
