/*
 * Shows a text effect at a given position and hides it 1.4 seconds after each activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpineTextEff : MonoBehaviour {
    private void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.4f);
        gameObject.SetActive(false);
    }

    public void SetInfo(Vector3 pos)
    {
        transform.position = pos;
        // If the object is already active, OnEnable does not run again, so the earlier hide timer
        // keeps running.
        gameObject.SetActive(true);
    }
}
