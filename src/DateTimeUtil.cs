using System;

/// <summary>
/// Time stamps of the device's clock.
/// </summary>
public static class DateTimeUtil
{
    /// <summary>Milliseconds since 1970-01-01 UTC, from the local clock (no network time is asked).</summary>
    public static long GetNistTimeInMilliseconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
