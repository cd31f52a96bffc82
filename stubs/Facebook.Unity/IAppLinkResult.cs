// Stand-in for the Facebook SDK's IAppLinkResult: the link the app was opened from.
namespace Facebook.Unity
{
    public interface IAppLinkResult
    {
        string Url { get; }
    }
}
