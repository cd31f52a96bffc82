/*
 * Drives the daily login bonus panel. Awake loads the day list from a JSON resource, Start marks
 * each day item as claimed, ready or locked from the login streak, and OnEnable pops the panel in.
 * A claim from an item calls ShowConfirmDialog, which hides the day panel; one second later
 * CloseBonus shrinks whichever view is active and then deactivates the whole object. The static
 * instance is how day items reach this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Daily bonus.
/// </summary>
public class DailyBonus : MonoBehaviour
{
    // singleton
    public static DailyBonus instance;

    // list bonus
    public DailyBonusItem[] dailyBonusList;

    // panel
    public GameObject panel;

    // confirm
    public ConfirmDialog confirmDialog;

    /// <summary>
    /// One entry per day, indexed in step with dailyBonusList. Start reads entry i for item i, so
    /// the JSON needs at least as many days as there are items.
    /// </summary>
    [HideInInspector]
    public List<BonusItemTemplate> dailyBonusData;

    public GameObject tabStart;
    public GameObject instructionText;

    public BonusOption todayBonus;

    // const aircraft
    public const int DAY_GET_PLANE = 2;

    /// <summary>
    /// Plane slot used both for the evil card count and for the aircraft unlock in
    /// DailyBonusItem.ClaimBonus.
    /// </summary>
    public const int EVIL_WINGS_INDEX = 6;

	/// <summary>
	/// Init singleton.
	/// </summary>
	private void Awake()
    {
        instance = this;
        
        // load data
        LoadDailyBonusData();

        LeanTween.init();
    }

	/// <summary>
	/// Show panel.
	/// </summary>
	private void OnEnable()
	{
			panel.SetActive(true);
			confirmDialog.gameObject.SetActive(false);

			// Starts at half size so the 0.2 second tween grows it to full size, and CloseBonus
			// runs the reverse.
			panel.transform.localScale = Vector3.one / 2;

			LeanTween.scale(panel, Vector3.one, 0.2f);
	}


    IEnumerator WaitClose()
    {
        yield return new WaitForSeconds(1.0f);
        CloseBonus();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // set info for each item
        for (int i = 0; i < dailyBonusList.Length; i++)
        {
            dailyBonusList[i].SetInfo(dailyBonusData[i], 0);

            // Example: with loginDayInRow at 3, items 0 to 2 are claimed, item 3 is ready, and
            // items 4 and up are not claimed.
            if (i < Constants.loginDayInRow)
            {
                dailyBonusList[i].SetStatus(DailyBonusItemStatus.claimed);
            }
            else if (i == Constants.loginDayInRow)
            {
                dailyBonusList[i].SetStatus(DailyBonusItemStatus.readyToClaim);
                    // Only the first option of today's entry is kept, and it is what the confirm
                    // dialog is given.
                    todayBonus = dailyBonusData[i].options[0];

            }
            else
            {
                dailyBonusList[i].SetStatus(DailyBonusItemStatus.notClaim);
            }
        }
    }

    /// <summary>
    /// Load json data
    /// </summary>
    private void LoadDailyBonusData()
    {
        try
        {
            string jsonDataString = Resources.Load<TextAsset>("Json/DailyBonus").text;
            dailyBonusData = JsonConvert.DeserializeObject<List<BonusItemTemplate>>(jsonDataString);
        }
        catch (System.Exception ex)
        {
            // On failure the exception is only logged, and dailyBonusData is left as it was.
            Debug.Log(ex.ToString ());
        }
    }


    /// <summary>
    /// Shows the confirm dialog.
    /// </summary>
    public void ShowConfirmDialog()
    {
        confirmDialog.SetInfo(todayBonus);
        panel.SetActive(false);

        StartCoroutine(WaitClose());
    }

    /// <summary>
    /// Auto closes the confirm dialog.
    /// </summary>
    /// <returns>The confirm dialog.</returns>
    IEnumerator AutoCloseConfirmDialog()
    {
        yield return new WaitForSeconds(2.0f);

        CloseBonus();
    }

    /// <summary>
    /// Close the bonus.
    /// </summary>
    public void CloseBonus()
    {
        // This picks which view to shrink. Both paths deactivate the whole object when the tween
        // ends.
        if (confirmDialog.gameObject.activeInHierarchy)
        {
            LeanTween.scale(confirmDialog.gameObject, Vector3.one / 2, 0.1f).setOnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            LeanTween.scale(panel, Vector3.one / 2, 0.2f).setOnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }

}
