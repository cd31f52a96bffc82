/// <summary>
/// An explosion from GameManager's pools: SetInfo shows it at a place, and it hides itself as SpineTextEff does.
/// </summary>
public class ExplosionControl : SpineTextEff
{
}
