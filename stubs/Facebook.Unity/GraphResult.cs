// Stand-in for the Facebook SDK's graph result: the answer FB.API hands to its callback.
using UnityEngine;

namespace Facebook.Unity
{
    internal class GraphResult : IGraphResult
    {
        public string Error { get; private set; }
        public string RawResult { get; private set; }
        public Texture2D Texture { get; private set; }

        internal GraphResult(string rawResult, string error, Texture2D texture)
        {
            RawResult = rawResult;
            Error = error;
            Texture = texture;
        }
    }
}
