using UnityEngine;
using UnityEngine.UI;

public class DailyMissionItem : MonoBehaviour {

    // mission icon
    public Image icon;

    // mission name
    public Text name;

    // mission progress
    public Text progress;

    // mission completed icon
    public Image Complete;

    /// <summary>
    /// Sets the info.
    /// </summary>
    /// <param name="newInfo">New info.</param>
	public void SetInfo(DailyMissionInfo newInfo)
    {
        name.text = newInfo.missionTemplate.description;
        // Completed missions hide their progress text and show the complete mark instead.
        if (newInfo.isCompleted())
        {
            Complete.gameObject.SetActive(true);
            progress.gameObject.SetActive(false);
        }
		else
		{
			progress.text = newInfo.doneCount + "/" + newInfo.missionTemplate.number;
            progress.gameObject.SetActive(true);

            Complete.gameObject.SetActive(false);
		}

        // Reactivated each time, since ShowMissionToPanel hides slots that are not used.
        gameObject.SetActive(true);
    }
}
