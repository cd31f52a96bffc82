using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily bonus's confirm dialog: shows the rewards just claimed.
/// </summary>
public class ConfirmDialog : MonoBehaviour
{
    public Text content;

    /// <summary>Shows the dialog at full size with each reward of the bonus (the kinds it holds).</summary>
    public void SetInfo(BonusOption bonus)
    {
        StringBuilder rewards = new StringBuilder();
        foreach (BonusItemType type in Enum.GetValues(typeof(BonusItemType)))
        {
            int count = (int)typeof(BonusOption).GetField(type.ToString()).GetValue(bonus);
            if (count > 0)
            {
                rewards.Append(rewards.Length > 0 ? ", " : string.Empty).Append(count).Append(' ').Append(type);
            }
        }
        content.text = rewards.ToString();
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }
}
