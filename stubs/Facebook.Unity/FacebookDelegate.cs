// Stand-in for the Facebook SDK's FacebookDelegate<T>: the callback of a call that answers a result.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
}
