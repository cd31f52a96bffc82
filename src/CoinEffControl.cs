/// <summary>
/// A coin an enemy drops, from GameManager's gold pool: SetInfo shows it at a place, and it hides itself as
/// SpineTextEff does.
/// </summary>
public class CoinEffControl : SpineTextEff
{
}
