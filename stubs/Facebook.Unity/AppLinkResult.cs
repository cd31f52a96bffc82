// Stand-in for the Facebook SDK's app-link result: the answer of FB.GetAppLink.
namespace Facebook.Unity
{
    internal class AppLinkResult : IAppLinkResult
    {
        public string Url { get; private set; }

        internal AppLinkResult(string url)
        {
            Url = url;
        }
    }
}
