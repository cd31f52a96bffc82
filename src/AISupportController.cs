using UnityEngine;

/// <summary>
/// The support plane's pilot: isAttack says whether it fires at the enemies.
/// </summary>
public class AISupportController : MonoBehaviour
{
    public static AISupportController instance;

    public bool isAttack = true;

    private void Awake()
    {
        instance = this;
    }
}
