// Stand-in for BestHTTP's HTTPMethods: the methods the SDK uses.
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post
    }
}
