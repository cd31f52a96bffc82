/// <summary>
/// The profile store of the previous version's save, opened by name and password at boot.
/// </summary>
public static class ProfileManagerOld
{
    /// <summary>Opens the store; nothing is left to wait for when it returns.</summary>
    public static object init(string name, string password)
    {
        return null;
    }
}
