namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// A service of the SDK, registered with SdkManager under its ServiceType.
    /// </summary>
    public interface IG2Service
    {
    }
}
