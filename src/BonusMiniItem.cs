using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward of a daily bonus day: its count and kind.
/// </summary>
public class BonusMiniItem : MonoBehaviour
{
    public Text num;

    public void SetInfo(BonusItemType type, int count)
    {
        num.text = count + " " + type;
        gameObject.SetActive(true);
    }
}
