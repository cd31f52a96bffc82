// Stand-in for BestHTTP's OnRequestFinishedDelegate: the callback of a finished request (response null on a
// network error).
namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
