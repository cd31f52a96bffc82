using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading scene: loads the scene named in SCENE, which the caller sets before loading "Loading".
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public static string SCENE = "Menu";

    private IEnumerator Start()
    {
        yield return SceneManager.LoadSceneAsync(SCENE);
    }
}
