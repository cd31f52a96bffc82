/*
 * Starts the object at 0.1 scale, tilted 30 degrees about z, then adds 0.1 per frame until its x
 * scale reaches 5.
 */
using UnityEngine;

public class TestRotate : MonoBehaviour {

	void Awake () {
	}

	void Start(){
		gameObject.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		gameObject.transform.rotation *= Quaternion.Euler (0f, 0f, 30f);
	}

	void Update () {
		if (gameObject.transform.localScale.x < 5f) {
			transform.localScale += new Vector3 (0.1f, 0.1f, 0.1f);
		}


	}
}
