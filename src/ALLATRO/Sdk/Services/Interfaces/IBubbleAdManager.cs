namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// Bubble ads, registered with SdkManager under ServiceType.BUBBLE_ADVERTISEMENT. Nothing calls them
    /// through the service yet.
    /// </summary>
    public interface IBubbleAdManager : IG2Service
    {
    }
}
