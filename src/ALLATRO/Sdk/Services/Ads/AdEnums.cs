namespace ALLATRO.Sdk.Services.Ads
{
    public static class AdEnums
    {
        /// <summary>
        /// Which picture of an ad an image is; ImageLoader keeps one picture per ad and type.
        /// </summary>
        public enum ImageType
        {
            BUBBLE,
            MORE_GAME_BACKGROUND,
            MORE_GAME_ICON
        }
    }
}
