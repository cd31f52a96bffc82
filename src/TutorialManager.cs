/*
 * Scripts the tutorial level. Update watches step and WaveManager's wave number, and each matching
 * state starts one timed coroutine. That coroutine later sets timeScale to 0, raises
 * Constants.isTutorialPause and shows a dark panel or hand. PopupTutorial and EnemyTutorial
 * advance step and clear isNext so the next trigger can fire. Setting isDone ends the script
 * through WaitWin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public static TutorialManager instance;
	public GameObject[] hand;
	public GameObject goldWave;
	public GameObject[] effGood;
	public GameObject support;
	public GameObject shield;
	public int step;
	/// <summary>
	/// One-shot latch: each trigger in Update sets it true, and the next trigger can fire only
	/// after another script sets it false.
	/// </summary>
	public bool isNext;
	float timeCounter;
	WaitForSeconds time1, time2, time3, time4, time5, time6, timeWin;
	public GameObject[] bgBlack;
	public GameObject panelRight;
	public GameObject buttonRocket;
	public GameObject buttonSupport;
	public GameObject buttonShield;
	public GameObject groupPopup;
	public GameObject groupHand;
	public GameObject aiSupport;
	public int targetNumber;
	public bool isDone;

	void Awake () {
		instance = this;
	}

	void Start () {
		targetNumber = 0;
		step = 1;
		timeCounter = 0;
		// These waits use scaled time, so they make no progress while timeScale is 0 and count
		// only while play runs.
		time1 = new WaitForSeconds (3.5f);
		time2 = new WaitForSeconds (17.5f);
		time3 = new WaitForSeconds (3f);
		time4 = new WaitForSeconds (6f);
		time5 = new WaitForSeconds (1f);
		time6 = new WaitForSeconds (5f);
		timeWin = new WaitForSeconds (4f);
		goldWave.SetActive (true);
		isDone = false;
		// DoneTutorial is saved as soon as this level starts, not when it ends.
		if (PlayerPrefs.GetInt ("DoneTutorial", 0) == 0) {
			PlayerPrefs.SetInt ("DoneTutorial", 1);
		}
	}

	void Update () {
		if (step == 1 && isNext == false) {
			StartCoroutine (WaitStep1());
			isNext = true;
		}
		if (WaveManager.instance != null) {
			if (WaveManager.instance.numberWave == 1 && isNext == false) {
				effGood [0].SetActive (true);
				StartCoroutine (WaitStep2 ());
				isNext = true;
			}
			if (WaveManager.instance.numberWave == 4 && isNext == false) {
				support.SetActive (false);
				effGood [1].SetActive (true);
				StartCoroutine (WaitStep3 ());
				isNext = true;
			}
			if (WaveManager.instance.numberWave == 9 && isNext == false) {
				effGood [4].SetActive (true);
				support.SetActive (false);
				MyPlaneController.instance.isFire = false;
				MyPlaneController.instance.fireRocket = false;
				AISupportController.instance.isAttack = false;
				StartCoroutine (WaitStep5 ());
				isNext = true;
			}
		}
		// StopAllCoroutines cancels any pending step coroutine, so none can freeze time after the
		// finish. timeScale is set back to 1 because a step may have left it at 0.
		if (isDone) {
			StopAllCoroutines ();
			Time.timeScale = 1;
			groupPopup.SetActive (false);
			groupHand.SetActive (false);
			StartCoroutine (WaitWin ());
			isDone = false;
		}
	}

	IEnumerator WaitStep1(){
		yield return time1;
		Time.timeScale = 0;
		hand [0].SetActive (true);
		bgBlack [0].SetActive (true);
		Constants.isTutorialPause = true;
	}

	IEnumerator WaitStep2(){
		yield return time2;
		Time.timeScale = 0;
		MyPlaneController.instance.level = 4;
		Constants.isTutorialPause = true;
		bgBlack [1].SetActive (true);
	}

	IEnumerator WaitStep3(){
		yield return time3;
		Time.timeScale = 0;
		panelRight.SetActive (true);
		buttonSupport.SetActive (false);
		buttonShield.SetActive (false);
		Constants.isTutorialPause = true;
		hand [1].SetActive (true);
		bgBlack [2].SetActive (true);
	}

	IEnumerator WaitStep4(){
		yield return time4;
		Time.timeScale = 0;
		bgBlack [3].SetActive (true);
		Constants.isTutorialPause = true;
	}

	IEnumerator WaitStep5(){
		yield return time6;
		Time.timeScale = 0;
		MyPlaneController.instance.level = 8;
		buttonSupport.SetActive (true);
		buttonShield.SetActive (true);
		Constants.isTutorialPause = true;
		bgBlack [4].SetActive (true);
	}

	/// <summary>
	/// Lets the player fire for 4 scaled seconds, then stops firing and rockets and hides shield
	/// and support. After 1 more second it sets Constants.won.
	/// </summary>
	IEnumerator WaitWin(){
		MyPlaneController.instance.isFire = true;
		bgBlack [5].SetActive (true);
		GamePlayEventListener.instance.RightCanvas.SetActive (false);
		GamePlayEventListener.instance.btnSkipTutorial.gameObject.SetActive (false);
		panelRight.SetActive (false);
		yield return timeWin;
		MyPlaneController.instance.isFire = false;
		MyPlaneController.instance.fireRocket = false;
		shield.SetActive (false);
		support.SetActive (false);
		yield return time5;
		Constants.won = true;
	}
}
