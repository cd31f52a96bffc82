/*
 * Sends tracking payloads as JSON POSTs to the sandbox or release tracking server, chosen once at
 * construction.
 */
using System;
using System.Text;
using BestHTTP;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class RequestHelper
    {
        public string serverUrl { get; private set; }

        public RequestHelper(bool isSandbox)
        {
            if (isSandbox)
            {
                serverUrl = Constants.SERVER_SANDBOX_URL;
            }
            else
            {
                serverUrl = Constants.SERVER_RELEASE_URL;
            }
        }

        public void MakeApiCall(string apiRoute, string clientId, string rawData)
        {
            // Each call sends one request with the client id header, a JSON content type, and an
            // explicit length equal to the UTF-8 byte count. For example, a ten-character ASCII
            // body is sent with a length of 10.
            Uri uri = new Uri(serverUrl + apiRoute);
            HTTPRequest request = new HTTPRequest(uri, HTTPMethods.Post, OnRequestCallback);
            request.UseAlternateSSL = false;
            request.AddHeader(Constants.CLIENT_ID_HEADER, clientId);
            request.AddHeader(Constants.CONTENT_TYPE_HEADER, "application/json");
            request.RawData = Encoding.UTF8.GetBytes(rawData);
            request.AddHeader(Constants.CONTENT_LENGTH_HEADER, request.RawData.Length.ToString());

            request.Send();
        }

        /// <summary>
        /// Responses are not inspected; success and failure alike end here without further action.
        /// </summary>
        private void OnRequestCallback(HTTPRequest request, HTTPResponse response)
        {
            if (response == null)
            {
                // request error
                return;
            }
        }
    }
}
