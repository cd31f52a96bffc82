/*
 * Keys under which SdkManager stores and finds each registered service.
 */
namespace ALLATRO.Sdk.Services.Interfaces
{
    public enum ServiceType
    {
        AUTHENTICATION,
        PLAYER_DATA,
        TRACKING,
        ADVERTISEMENT,
        BUBBLE_ADVERTISEMENT,
        MORE_GAMES
    }
}
