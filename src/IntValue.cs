// == and != are only defined against Constants.Level and Constants.PlaneName; two IntValues still
// compare as references, so Equals and GetHashCode keep the object's own.
#pragma warning disable CS0660, CS0661
/// <summary>
/// A live int of Constants (lastCoin, currentPlane ...): read through Value or as a plain int.
/// </summary>
public class IntValue
{
    private int value;

    public IntValue(int value)
    {
        this.value = value;
    }

    /// <summary>Virtual for a value kept elsewhere (a count of the day, in PlayerPrefs).</summary>
    public virtual int Value
    {
        get { return value; }
        set { this.value = value; }
    }

    public static implicit operator int(IntValue v)
    {
        return v.Value;
    }

    public override string ToString()
    {
        return Value.ToString();
    }

    public static bool operator ==(IntValue v, Constants.Level level)
    {
        return v.Value == (int)level;
    }

    public static bool operator !=(IntValue v, Constants.Level level)
    {
        return v.Value != (int)level;
    }

    public static bool operator ==(IntValue v, Constants.PlaneName plane)
    {
        return v.Value == (int)plane;
    }

    public static bool operator !=(IntValue v, Constants.PlaneName plane)
    {
        return v.Value != (int)plane;
    }
}
