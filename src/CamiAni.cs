using System.Collections;
using UnityEngine;

/// <summary>
/// The camera's shake: StartShake jolts the camera side to side for a few frames, then puts it back.
/// </summary>
public class CamiAni : MonoBehaviour
{
    public static CamiAni instance;

    private bool isShaking;

    private void Awake()
    {
        instance = this;
    }

    public void StartShake()
    {
        if (!isShaking)
        {
            StartCoroutine(Shake());
        }
    }

    private IEnumerator Shake()
    {
        isShaking = true;
        Vector3 rest = transform.position;
        for (int i = 0; i < 10; i++)
        {
            transform.position = rest + Vector3.right * (i % 2 == 0 ? 0.1f : -0.1f);
            yield return null;
        }
        transform.position = rest;
        isShaking = false;
    }
}
