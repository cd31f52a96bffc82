/*
 * Closes a tutorial popup: lifts the pause, advances the tutorial step and resumes time. Except on
 * wave 9, it also re-arms firing and the next tutorial trigger.
 */
using UnityEngine;

public class PopupTutorial : MonoBehaviour {

	public GameObject hand;
	public void ClickOK () {
		Constants.isTutorialPause = false;
		TutorialManager.instance.step++;
		Time.timeScale = 1;
		if (hand != null) {
			hand.SetActive (false);
		}
		if (WaveManager.instance.numberWave != 9) {
			MyPlaneController.instance.isFire = true;
			TutorialManager.instance.isNext = false;
		}
		gameObject.SetActive (false);
	}
}
