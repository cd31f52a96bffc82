using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The win screen of a run: once the level is won it shows its popup (PopupWinControl: the stars) and pays the
/// run's reward. It holds the cards won (plane index typeCard, numberCardResult of them) and the share and
/// x2-by-video buttons.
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
            PayReward();
        }
    }

    /// <summary>
    /// Stores the run's gold (raised by the plane's extra-gold rank skill) and crystals, and the cards of one of the
    /// planes the stage drops (chosen as the menu's free cards are); the day's missions count the level and its kills.
    /// </summary>
    private void PayReward()
    {
        Constants.levelCompleteToday++;
        Constants.enemyDestroyedToday += Constants.totalHit.Value;
        Constants.currentCoin += (int)(Constants.currentCoin * SkillRankController.instance.extraGold);
        Constants.AddCoin(Constants.currentCoin);
        Constants.SaveCoin();
        Constants.AddCrystal(Constants.currentCrystal);
        Constants.SaveCrystal();
        int[] drops = LoadJson.instance.dropCard.stageList[(int)Constants.currentLevel - 1].dropCard;
        List<int> listChosen = new List<int>();
        for (int i = 0; i < drops.Length; i++)
        {
            if (drops[i] != 0)
            {
                listChosen.Add(i);
            }
        }
        typeCard = listChosen[Random.Range(0, listChosen.Count)];
        numberCardResult = drops[typeCard];
        Constants.SetCardCollectPlane(typeCard, Constants.GetCardCollectPlane(typeCard) + numberCardResult);
    }
}
