// Stand-in server (see Server.cs): the in-house SDK's login, account linking and cloud save. Provider keys
// map to users, tokens and link codes expire, and each user's saves are kept per player. Answers are in the
// SDK's ServerResponse shape {"code": 0 or an error code, "data": payload or message}, except auth/code.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace Standin
{
    public static class SdkRoutes
    {
        private const int TokenLifetime = 3600;
        private const int CodeLifetime = 600;

        private class Grant
        {
            public long userId;
            public DateTime expires;
        }

        private static readonly Dictionary<string, long> users = new Dictionary<string, long>();
        private static readonly Dictionary<string, Grant> tokens = new Dictionary<string, Grant>();
        private static readonly Dictionary<string, Grant> codes = new Dictionary<string, Grant>();
        private static readonly Dictionary<string, JObject> players = new Dictionary<string, JObject>();
        private static long lastUserId;

        /// <summary>GET auth/token?provider=P&amp;provider_key=K: the key's user (a new one for a new key) and a new token.</summary>
        public static ServerReply Token(ServerRequest request)
        {
            string provider = request.Query["provider"];
            string key = request.Query["provider_key"];
            if (string.IsNullOrEmpty(provider) || string.IsNullOrEmpty(key)) return Answer(400, "provider and provider_key are required");
            long userId;
            if (!users.TryGetValue(provider + ":" + key, out userId))
            {
                userId = ++lastUserId;
                users[provider + ":" + key] = userId;
            }
            return Answer(0, NewToken(userId));
        }

        /// <summary>GET auth/code: a link code for the token's user (the body is the code itself, not wrapped).</summary>
        public static ServerReply LinkCode(ServerRequest request)
        {
            long userId = UserOf(request);
            if (userId == 0) return Unauthorized();
            string code = RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ23456789", 6);
            codes[code] = new Grant { userId = userId, expires = DateTime.UtcNow.AddSeconds(CodeLifetime) };
            return ServerReply.Json(new { code = code, expires_in = CodeLifetime });
        }

        /// <summary>POST auth/code/verify (code, provider, provider_key): logs in as the code's user and links the key to it; a code works once.</summary>
        public static ServerReply VerifyLinkCode(ServerRequest request)
        {
            string code = request.Form["code"];
            string provider = request.Form["provider"];
            string key = request.Form["provider_key"];
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(provider) || string.IsNullOrEmpty(key)) return Answer(400, "code, provider and provider_key are required");
            Grant grant;
            if (!codes.TryGetValue(code, out grant) || grant.expires < DateTime.UtcNow) return Answer(404, "Link code is invalid or expired");
            codes.Remove(code);
            users[provider + ":" + key] = grant.userId;
            return Answer(0, NewToken(grant.userId));
        }

        /// <summary>POST auth/provider/link (provider, provider_key): the key now logs in as the token's user.</summary>
        public static ServerReply LinkProvider(ServerRequest request)
        {
            long userId = UserOf(request);
            if (userId == 0) return Unauthorized();
            string provider = request.Form["provider"];
            string key = request.Form["provider_key"];
            if (string.IsNullOrEmpty(provider) || string.IsNullOrEmpty(key)) return Answer(400, "provider and provider_key are required");
            users[provider + ":" + key] = userId;
            return Answer(0, new { user_id = userId });
        }

        /// <summary>GET player?player_id=N: the token's user's last saved snapshot of that player.</summary>
        public static ServerReply LoadPlayer(ServerRequest request)
        {
            long userId = UserOf(request);
            if (userId == 0) return Unauthorized();
            JObject snapshot;
            if (!players.TryGetValue(userId + ":" + (request.Query["player_id"] ?? "0"), out snapshot)) return Answer(4001, "Player data not found");
            return Answer(0, snapshot);
        }

        /// <summary>POST player with a snapshot as JSON: stored for the token's user and the snapshot's player.</summary>
        public static ServerReply SavePlayer(ServerRequest request)
        {
            long userId = UserOf(request);
            if (userId == 0) return Unauthorized();
            JObject snapshot;
            try
            {
                snapshot = JObject.Parse(request.Body);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return Answer(4002, "Player data is not a JSON object");
            }
            players[userId + ":" + ((long?)snapshot["player_id"] ?? 0)] = snapshot;
            return Answer(0, new { version = snapshot["version"] });
        }

        private static object NewToken(long userId)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = new Grant { userId = userId, expires = DateTime.UtcNow.AddSeconds(TokenLifetime) };
            return new { token = token, expires_in = TokenLifetime, user_id = userId };
        }

        /// <summary>The user of the request's X-Auth-Token, or 0 when it is missing, unknown or expired.</summary>
        private static long UserOf(ServerRequest request)
        {
            Grant grant;
            string token = request.Headers["X-Auth-Token"];
            if (token == null || !tokens.TryGetValue(token, out grant) || grant.expires < DateTime.UtcNow) return 0;
            return grant.userId;
        }

        private static ServerReply Unauthorized()
        {
            return ServerReply.Text(401, "Missing, unknown or expired X-Auth-Token");
        }

        internal static ServerReply Answer(int code, object data)
        {
            return ServerReply.Json(new { code = code, data = data });
        }
    }
}
