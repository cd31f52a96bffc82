/*
 * Moves a tutorial enemy along a named iTween path after timeStart seconds. While
 * Constants.isTutorialPause is set, it pauses that tween and shows target. When it touches a
 * collider tagged danta, danta2 or dan5, it plays a sound, advances TutorialManager's step and
 * re-arms its isNext latch, stops the player's fire, spawns a pooled explosion and hides both
 * objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTutorial : MonoBehaviour {

	public float timeRun;
	public float timeDelay;
	public string pathName ;
	public float timeStart;
	public GameObject target;
	/// <summary>
	/// Makes the pause branch run only once; nothing here clears it or resumes the tween.
	/// </summary>
	bool isStop;
	bool isResume;
	public int typeMove;

	IEnumerator Start () {
		yield return new WaitForSeconds (timeStart);
		Tween ();
	}
	
	void Update () {
		if (Constants.isTutorialPause && !isStop) {
			iTween.Pause (gameObject);
			target.SetActive (true);
			isStop = true;
		} 
		if (!Constants.isTutorialPause && target.activeInHierarchy) {
			target.SetActive (false);
		}
	}

	public void Tween () {
		// Type 1 limits the path to the z axis; any value other than 1 or 2 starts no movement.
		if (typeMove == 1) {
			iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPath (pathName), "time", timeRun, "delay", timeDelay, "axis", "z", "orienttopath", true, "looktime", 0.1f,  "easetype", iTween.EaseType.linear));
		} else if (typeMove == 2) {
			iTween.MoveTo(gameObject, iTween.Hash ("path", iTweenPath.GetPath (pathName), "time", timeRun, "delay", timeDelay, "orienttopath", true, "looktime", 0.1f, "easetype", iTween.EaseType.linear));
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("danta") || other.CompareTag("danta2") || other.CompareTag("dan5")) {
			SoundController.instance.PlaySoundEff ();
			TutorialManager.instance.targetNumber++;
			TutorialManager.instance.isNext = false;
			TutorialManager.instance.step++;
			MyPlaneController.instance.isFire = false;
			TutorialManager.instance.targetNumber = 0;
			ExplosionControl explosion = GameManager.Instance.explosionFix1Pool.New ();
			explosion.SetInfo (transform.position);
			gameObject.SetActive (false);
			other.gameObject.SetActive (false);
		}
	}
}
