/// <summary>
/// The cards one stage drops: dropCard[i] for plane index i, 0 when that plane's cards are not found there.
/// </summary>
public class StageDropCard
{
    public int[] dropCard;
}
