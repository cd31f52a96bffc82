using System.Collections;
using UnityEngine;

/// <summary>
/// The spinner of the social loading panel: it turns while the panel shows; StopCoroutine stops it.
/// </summary>
public class LoadingSocial : MonoBehaviour
{
    public static LoadingSocial instance;

    public Transform icon;
    public float degreesPerSecond = 360f;
    private Coroutine spin;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        spin = StartCoroutine(Spin());
    }

    private IEnumerator Spin()
    {
        while (true)
        {
            icon.localEulerAngles = new Vector3(0f, 0f, icon.localEulerAngles.z - degreesPerSecond * Time.deltaTime);
            yield return null;
        }
    }

    public void StopCoroutine()
    {
        StopCoroutine(spin);
    }
}
