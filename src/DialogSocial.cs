using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's message dialog. ShowDialog(text) shows it with that text.
/// </summary>
public class DialogSocial : MonoBehaviour
{
    public static DialogSocial instance;

    public GameObject dialog;
    public Text txtContent;

    private void Awake()
    {
        instance = this;
    }

    public void ShowDialog(string text)
    {
        txtContent.text = text;
        dialog.SetActive(true);
    }
}
