using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A fade before a scene load, in the scenes that have one: LoadLevel shows the fading cover, then loads
/// the scene once the fade time is over.
/// </summary>
public class SceneFading : MonoBehaviour
{
    public static SceneFading Instance;

    public GameObject cover;
    public float fadeTime = 0.5f;

    private void Awake()
    {
        Instance = this;
    }

    public void LoadLevel(string sceneName)
    {
        StartCoroutine(FadeAndLoad(sceneName));
    }

    private IEnumerator FadeAndLoad(string sceneName)
    {
        cover.SetActive(true);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(sceneName);
    }
}
