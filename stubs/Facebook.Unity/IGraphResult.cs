// Stand-in for the Facebook SDK's IGraphResult: a Graph API answer (its JSON text, or a picture) or its error.
using UnityEngine;

namespace Facebook.Unity
{
    public interface IGraphResult
    {
        string Error { get; }
        string RawResult { get; }
        Texture2D Texture { get; }
    }
}
