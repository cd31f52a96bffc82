/*
 * Clears the linked input field each time this object becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetText : MonoBehaviour
{
    public InputField inputText;

    private void OnEnable()
    {
        inputText.text = string.Empty;
    }
}
