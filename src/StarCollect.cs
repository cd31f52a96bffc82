/*
 * Gives a short zoom pulse on each enable: the camera's orthographic size drops to 3.9 for a
 * quarter second, then returns to 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarCollect : MonoBehaviour {
    public GameObject cameraObject;
    private Camera cameraX;

    private void Awake()
    {
        // cameraObject must carry a Camera component.
        cameraX = cameraObject.GetComponent<Camera>();
    }

    private void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        cameraX.orthographicSize = 3.9f;
        yield return new WaitForSeconds(0.25f);
        cameraX.orthographicSize = 4f;
    }
}
