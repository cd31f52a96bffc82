/*
 * Shows one reward slot as an icon and a label. SetInfo picks the sprite for the reward type and
 * writes the count, or a fixed name for an aircraft.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
    public Image icon;

    public Text num;

    public Sprite goldIcon;

    public Sprite crystalIcon;

    public Sprite missleIcon;

    public Sprite shieldIcon;

    public Sprite supportIcon;

    public Sprite aircraftIcon;

    public Sprite cardYeallowIcon;

    public Sprite cardRedIcon;

    public Sprite cardEvilIcon;

    public Sprite cardStarfallIcon;

    public void SetInfo (BonusItemType type,int count)
    {
        // Each listed type maps to its own sprite field. A type without a case, such as energy,
        // keeps whatever sprite the icon already has.
        switch (type)
        {

            case BonusItemType.gold:
                {
                    icon.sprite = goldIcon;
                }
                break;
            case BonusItemType.crystal:
                {
                    icon.sprite = crystalIcon;
                }
                break;
            case BonusItemType.missle:
                {
                    icon.sprite = missleIcon;
                }
                break;
            case BonusItemType.shield:
                {
                    icon.sprite = shieldIcon;
                }
                break;
            case BonusItemType.support:
                {
                    icon.sprite = supportIcon;
                }
                break;
            case BonusItemType.aircraft:
                {
                    icon.sprite = aircraftIcon;
                }
                break;
            case BonusItemType.cardYeallow:
                {
                    icon.sprite = cardYeallowIcon;
                }
                break;
            case BonusItemType.cardRed:
                {
                    icon.sprite = cardRedIcon;
                }
                break;
            case BonusItemType.cardEvil:
                {
                    icon.sprite = cardEvilIcon;
                }
                break;
            case BonusItemType.cardStarfall:
                {
                    icon.sprite = cardStarfallIcon;
                }
                break;
            default:
                break;
        }

        // For an aircraft the count is ignored and a fixed label takes its place, so
        // SetInfo(aircraft, 1) shows WARLOCK while SetInfo(gold, 250) shows 250.
        if (type == BonusItemType.aircraft)
        {
            num.text = "WARLOCK";
        }
        else
        {
            num.text = count.ToString();
        }
    }
}
