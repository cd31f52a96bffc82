// Stand-in only (not a Unity API): the network rule shared by the network stand-ins (BestHTTP, WWW,
// UnityWebRequest). A request goes to the stand-in server named by the setting STANDIN_SERVER, keeping its
// path and query, with its original host in the header X-Original-Host; with no setting it fails as a
// network error. The answer is handed over on the main thread at the start of the next frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class StandinNetwork
    {
        private static readonly HttpClient client = new HttpClient { Timeout = Engine.PendingTimeout };

        /// <summary>Sends the request; done gets the answer (its body read), or null on a network error.</summary>
        public static void Send(HttpRequestMessage message, Action<HttpResponseMessage> done)
        {
            string server = Environment.GetEnvironmentVariable("STANDIN_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                Engine.RunOnMainThread(() => done(null));
                return;
            }
            Uri original = message.RequestUri;
            message.RequestUri = new Uri(server.TrimEnd('/') + original.PathAndQuery);
            message.Headers.TryAddWithoutValidation("X-Original-Host", original.Authority);
            Engine.AddPending(Task.Run(async () =>
            {
                HttpResponseMessage response = null;
                try
                {
                    response = await client.SendAsync(message);
                    await response.Content.LoadIntoBufferAsync();
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                {
                    response = null;
                }
                Engine.RunOnMainThread(() => done(response));
            }));
        }
    }
}
