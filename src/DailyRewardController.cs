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

    /// <summary>
    /// Closes the panel once the calendar has closed itself (after its confirm dialog), and leaves the
    /// calendar on for the panel's next opening.
    /// </summary>
    public void CloseBonusPanel()
    {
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
