// Stand-in for UnityEngine.WWW: a GET, or a POST when given data, sent to the stand-in server by the network
// rule of StandinNetwork; yielded in a coroutine it waits until the answer comes, in the next frame. An HTTP
// error reads as "404 Not Found" (status and reason), a failed connection as a network error text.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private byte[] body;
        private HttpResponseMessage response;

        public bool isDone { get; private set; }
        public string error { get; private set; }

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Uri target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target))
            {
                Finish(null, url + ": malformed URL");
                return;
            }
            HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null) message.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (KeyValuePair<string, string> header in headers)
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            StandinNetwork.Send(message, answer =>
            {
                response = answer;
                if (answer == null) Finish(null, "Cannot connect to destination host");
                else if (!answer.IsSuccessStatusCode) Finish(answer, (int)answer.StatusCode + " " + answer.ReasonPhrase);
                else Finish(answer, null);
            });
        }

        private void Finish(HttpResponseMessage answer, string errorText)
        {
            body = answer == null ? new byte[0] : answer.Content.ReadAsByteArrayAsync().Result;
            error = errorText;
            isDone = true;
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string text
        {
            get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : string.Empty; }
        }

        /// <summary>The answer as a picture (a new texture each time).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D picture = new Texture2D(2, 2);
                LoadImageIntoTexture(picture);
                return picture;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.LoadImage(isDone ? body : new byte[0]);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
            if (response != null) response.Dispose();
        }
    }
}
