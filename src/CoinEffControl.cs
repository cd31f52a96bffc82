using UnityEngine;

/// <summary>
/// A coin an enemy drops, from GameManager's gold pool: SetInfo shows it at a place and adds it to the run's gold
/// (Constants.currentCoin), and it hides itself as SpineTextEff does.
/// </summary>
public class CoinEffControl : SpineTextEff
{
    public new void SetInfo(Vector3 pos)
    {
        Constants.currentCoin++;
        base.SetInfo(pos);
    }
}
