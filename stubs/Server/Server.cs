// Stand-in for the game's web servers: a small HttpListener server on 127.0.0.1 (a free port) that the host
// and the tests start in-process. It keeps its state in memory, computed from the requests; each route is one
// line of the table below (method and path, without the query, to a handler; a "*" first segment stands for
// any one, such as a user id).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Standin
{
    public static class Server
    {
        private static readonly Dictionary<string, Func<ServerRequest, ServerReply>> routes = new Dictionary<string, Func<ServerRequest, ServerReply>>
        {
            { "GET auth/token", SdkRoutes.Token },
            { "GET auth/code", SdkRoutes.LinkCode },
            { "POST auth/code/verify", SdkRoutes.VerifyLinkCode },
            { "POST auth/provider/link", SdkRoutes.LinkProvider },
            { "GET player", SdkRoutes.LoadPlayer },
            { "POST player", SdkRoutes.SavePlayer },
            { "POST sdk/app/activity", TrackingRoutes.Activity },
            { "GET ads/bubble", AdRoutes.Bubble },
            { "GET ads/moregame", AdRoutes.MoreGames },
            { "GET image", ImageRoutes.BlankPng },
            { "GET api/User/user", GameRoutes.LeaderboardUser },
            { "POST api/User", GameRoutes.RegisterUser },
            { "POST api/Leaderboard", GameRoutes.PostScore },
            { "GET api/Leaderboard/leaderboarduser", GameRoutes.Ranking },
            { "GET api/Leaderboard/leaderboarduser/day", GameRoutes.DailyRanking },
            { "GET galaxy/login", GameRoutes.Login },
            { "GET ", GameRoutes.Probe },
            { "GET */picture", ImageRoutes.BlankPng },
        };

        private static string url;

        /// <summary>Starts the server once per process; returns its address (http://127.0.0.1:PORT).</summary>
        public static string Start()
        {
            lock (routes)
            {
                if (url != null) return url;
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Task.Run(() => Serve(listener));
                url = "http://127.0.0.1:" + port;
                return url;
            }
        }

        private static async Task Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                ServerReply reply;
                try
                {
                    ServerRequest request = new ServerRequest(context.Request);
                    Func<ServerRequest, ServerReply> handler;
                    lock (routes)
                    {
                        int slash = request.Path.IndexOf('/');
                        reply = routes.TryGetValue(request.Method + " " + request.Path, out handler)
                            || (slash > 0 && routes.TryGetValue(request.Method + " *" + request.Path.Substring(slash), out handler))
                            ? handler(request) : ServerReply.Text(404, "No route " + request.Method + " " + request.Path);
                    }
                }
                catch (Exception e)
                {
                    reply = ServerReply.Text(500, e.Message);
                }
                try
                {
                    context.Response.StatusCode = reply.Status;
                    context.Response.ContentType = reply.ContentType;
                    context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                    context.Response.Close();
                }
                catch (HttpListenerException)
                {
                    // The client closed its connection before the answer: the next requests are still served.
                }
            }
        }
    }
}
