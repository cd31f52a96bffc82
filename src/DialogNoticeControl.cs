/*
 * Shows a simple message dialog and a login-choice dialog through static calls on one scene
 * instance, and passes the player's choice back to a callback.
 */
using UnityEngine;
using UnityEngine.UI;
public class DialogNoticeControl : MonoBehaviour {


    public static DialogNoticeControl Instance;

    public Text txttitle;
    public Text txtmessage;
    public GameObject dia;
    public GameObject diachoose;
    onChooseLogin _cb;
    // Use this for initialization
    void Start () {
        // The first instance to run Start is kept, and static calls made before that do nothing.
        if (Instance == null)
        {
            Instance = this;
        }
        dia.SetActive(false);

    }

    public static void show (string title,string msg) {
        if (Instance != null)
        {
            Instance._show(title,msg);
        }
    }
    void _show(string title, string msg)
    {
        dia.SetActive(true);
        txttitle.text = title;
        txtmessage.text = msg;
    }

    public static void showChooseLogin(onChooseLogin cb)
    {
        if (Instance != null)
        {
            Instance._showChooseLogin(cb);
        }
    }

    void _showChooseLogin(onChooseLogin cb)
    {
        diachoose.SetActive(true);
        _cb = cb;
    }

    /// <summary>
    /// Type 0 closes the message dialog, and any other value closes the choice dialog.
    /// </summary>
    public void closeDia (int type)
    {
        if (type == 0)
        {
            dia.SetActive(false);
        }
        else
        {
            diachoose.SetActive(false);

        }
    }

    public void onChooselogin(int type)
    {
        // The callback stored by showChooseLogin gets the choice before the dialog closes.
        _cb(type);
        closeDia(1);
    }


}
