/*
 * Holds inspector references to a core icon and its count label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemCore : MonoBehaviour {

    #region Inspector
    public Image imgCore;
    public Text txtNumberCore;
    #endregion
}
