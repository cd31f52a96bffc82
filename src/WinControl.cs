using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The win screen of a run: once the level is won it shows its popup (PopupWinControl: the stars). It holds
/// the cards won (plane index typeCard, numberCardResult of them) and the share and x2-by-video buttons.
/// </summary>
public class WinControl : MonoBehaviour
{
    public static WinControl instance;

    public int typeCard;
    public int numberCardResult;
    public Button btnShare;
    public Button btnAdsX2;

    private void Awake()
    {
        instance = this;
    }

    public PopupWinControl popupWin;

    private void Update()
    {
        if (Constants.won && !popupWin.gameObject.activeSelf)
        {
            popupWin.gameObject.SetActive(true);
        }
    }
}
