using UnityEngine;

/// <summary>
/// The rate-the-app popup; Back closes it first.
/// </summary>
public class RateAppControl : MonoBehaviour
{
    public static RateAppControl instance;

    public GameObject popup;

    private void Awake()
    {
        instance = this;
    }
}
