namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// Where a provider key comes from; sent to the server as its integer value.
    /// </summary>
    public enum AuthenticationProvider
    {
        GOOGLE
    }
}
