/*
 * Pulses Y scale to 0.6 and back to 1 forever, 0.4 s per leg; the coroutine restarts itself and
 * reuses one cached wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapLaserAnim : MonoBehaviour {

	WaitForSeconds waitZoom;

	void Start () {
		waitZoom = new WaitForSeconds (0.4f);
		StartCoroutine (Zoom ());
	}


	IEnumerator Zoom(){
		LeanTween.scaleY (gameObject, 0.6f, 0.4f);
		yield return waitZoom;
		LeanTween.scaleY (gameObject, 1f, 0.4f);
		yield return waitZoom;
		StartCoroutine (Zoom ());
	}
}
