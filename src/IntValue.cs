/// <summary>
/// A live int of Constants (lastCoin, currentPlane ...): read through Value or as a plain int.
/// </summary>
public class IntValue
{
    public int Value;

    public IntValue(int value)
    {
        Value = value;
    }

    public static implicit operator int(IntValue v)
    {
        return v.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }
}
