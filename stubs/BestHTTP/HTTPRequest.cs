// Stand-in for BestHTTP's HTTPRequest: headers, form fields or raw data, sent over HttpClient to the
// stand-in server (see UnityEngine.StandinNetwork); the callback runs on the engine's main thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPRequest
    {
        private readonly Uri uri;
        private readonly HTTPMethods method;
        private readonly OnRequestFinishedDelegate callback;
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public byte[] RawData { get; set; }
        /// <summary>
        /// This stub stores the value but never reads it, unlike BestHTTP, which uses it to choose
        /// its alternate TLS handler.
        /// </summary>
        public bool UseAlternateSSL { get; set; }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.method = method;
            this.callback = callback;
        }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public HTTPRequest Send()
        {
            HttpRequestMessage message = new HttpRequestMessage(method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
            if (RawData != null) message.Content = new ByteArrayContent(RawData);
            else if (fields.Count > 0) message.Content = new FormUrlEncodedContent(fields);
            foreach (KeyValuePair<string, string> header in headers)
            {
                // This stub drops a content header added to a request with no body, whereas
                // BestHTTP writes every added header.
                if (message.Headers.TryAddWithoutValidation(header.Key, header.Value) || message.Content == null) continue;
                message.Content.Headers.Remove(header.Key);
                message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            StandinNetwork.Send(message, Finish);
            return this;
        }

        private void Finish(HttpResponseMessage answer)
        {
            HTTPResponse response = null;
            if (answer != null)
                response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, answer.Content.ReadAsByteArrayAsync().Result);
            if (callback != null) callback(this, response);
        }
    }
}
