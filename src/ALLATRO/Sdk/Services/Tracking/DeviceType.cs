namespace ALLATRO.Sdk.Services.Tracking
{
    /// <summary>
    /// The platform of the device sending tracking events, sent as its integer value.
    /// </summary>
    public enum DeviceType
    {
        ANDROID,
        IOS
    }
}
