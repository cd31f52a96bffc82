namespace ALLATRO.Sdk.Services.Tracking
{
    /// <summary>
    /// The kind of a tracking event, sent as its integer value (OTHER, 0, with a free text in
    /// activityTypeExtend).
    /// </summary>
    public enum ActivityType
    {
        OTHER,
        INSTALLED,
        FIRST_OPEN,
        LOGIN_MIRALIO,
        CLOSE_APP
    }
}
