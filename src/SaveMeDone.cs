/*
 * Closes the save-me panel and resumes play, unpausing audio only when the sound setting is on.
 */
using UnityEngine;

public class SaveMeDone : MonoBehaviour
{
	public void ClickResume()
	{
		if (PlayerPrefs.GetInt("sound", 1) == 1)
		{
			AudioListener.pause = false;
		}
		gameObject.SetActive(false);
		Constants.isMoveMap = true;
		Time.timeScale = 1f;
		Constants.isGamePaused = false;
	}
}
