// Stand-in for UnityEngine.Networking's UnityWebRequest (GET): sent to the stand-in server by the network
// rule of UnityEngine.StandinNetwork; the operation is done when the answer comes, in the next frame.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly string url;
        private HttpResponseMessage response;

        public DownloadHandler downloadHandler { get; private set; }
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        private UnityWebRequest(string url)
        {
            this.url = url;
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
            Uri target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target))
            {
                isNetworkError = true;
                operation.isDone = true;
                return operation;
            }
            StandinNetwork.Send(new HttpRequestMessage(HttpMethod.Get, target), answer =>
            {
                response = answer;
                isNetworkError = answer == null;
                if (answer != null)
                {
                    responseCode = (long)answer.StatusCode;
                    downloadHandler.text = answer.Content.ReadAsStringAsync().Result;
                }
                operation.isDone = true;
            });
            return operation;
        }

        public void Dispose()
        {
            if (response != null) response.Dispose();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
