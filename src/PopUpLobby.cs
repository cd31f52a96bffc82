using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// panel does not click
/// example: display reward number .....
/// </summary>
public class PopUpLobby : MonoBehaviour {


    #region lifecycle

    /// <summary>
    /// Init component
    /// </summary>
    void Awake ()
    {
        // Starts at half size so that Start can grow it to full size.
        transform.localScale = Vector3.one / 2;
    }

    /// <summary>
    /// show popup
    /// </summary>
    void Start () 
    {
        LeanTween.scale(gameObject, Vector3.one, 0.2f);

        // close popup
        StartCoroutine(ClosePopUp());
    }

    /// <summary>
    /// disable after some seconds
    /// </summary>
    /// <returns> time</returns>
    IEnumerator ClosePopUp ()
    {
        // The popup stays up for four seconds, shrinks in 0.1 seconds, then deactivates.
        yield return new WaitForSeconds(4.0f);

        LeanTween.scale(gameObject, Vector3.one / 2, 0.1f).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

	#endregion

}
