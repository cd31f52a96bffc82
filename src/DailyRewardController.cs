using System.Collections;
using UnityEngine;

/// <summary>
/// The daily reward panel (the one MenuEventListener.ShowDailyBonus opens), which holds the daily bonus calendar.
/// </summary>
public class DailyRewardController : MonoBehaviour
{
    public static DailyRewardController instance;

    public DailyBonus dailyBonus;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        StartCoroutine(ShowClaimedDays());
    }

    /// <summary>
    /// On each opening, after the calendar's own Start: the days before loginDayInRow show claimed, and no day is
    /// claimable while today's bonus is claimed.
    /// </summary>
    private IEnumerator ShowClaimedDays()
    {
        yield return null;
        for (int i = 0; i < dailyBonus.dailyBonusList.Length; i++)
        {
            if (i < Constants.loginDayInRow)
            {
                dailyBonus.dailyBonusList[i].SetStatus(DailyBonusItemStatus.claimed);
            }
            else if (Constants.isGetBonusToday == 1)
            {
                dailyBonus.dailyBonusList[i].SetStatus(DailyBonusItemStatus.notClaim);
            }
        }
    }

    /// <summary>
    /// After the bonus: the missions count it, and the panel closes once the calendar has closed itself (after its
    /// confirm dialog), leaving the calendar on for the panel's next opening.
    /// </summary>
    public void CloseBonusPanel()
    {
        DailyMissionController.instance.UpdateMissionProgress();
        DailyMissionController.instance.UpdateNotification();
        StartCoroutine(CloseAfterBonus());
    }

    private IEnumerator CloseAfterBonus()
    {
        while (dailyBonus.gameObject.activeSelf)
        {
            yield return null;
        }
        gameObject.SetActive(false);
        dailyBonus.gameObject.SetActive(true);
    }
}
