namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// The side kept when resolving a save conflict. LOCAL_DATA is another name of LOCAL.
    /// </summary>
    public enum DataId
    {
        LOCAL,
        REMOTE,
        LOCAL_DATA = LOCAL
    }
}
