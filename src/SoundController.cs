using UnityEngine;

/// <summary>
/// Music and sound effects, kept across scenes. PlaySound(i) starts the i-th source.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance;

    public AudioSource[] sounds;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != instance)
        {
            Destroy(gameObject);
        }
    }

    public void PlaySound(int index)
    {
        sounds[index].Play();
    }
}
