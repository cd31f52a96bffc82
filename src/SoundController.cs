using UnityEngine;

/// <summary>
/// Music and sound effects, kept across scenes. PlaySound(i) starts the i-th source, PlaySoundEff the hit
/// effect's; StopAllSound stops the sources.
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

    public AudioSource soundEff;

    public void PlaySoundEff()
    {
        soundEff.Play();
    }

    public void StopAllSound()
    {
        foreach (AudioSource sound in sounds)
        {
            sound.Stop();
        }
    }
}
