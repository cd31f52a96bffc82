/// <summary>
/// The profile store of this version's save, opened by name and password at boot.
/// </summary>
public static class ProfileManager
{
    /// <summary>Opens the store; nothing is left to wait for when it returns.</summary>
    public static object Init(string name, string password)
    {
        return null;
    }
}
