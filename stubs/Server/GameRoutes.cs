// Stand-in server (see Server.cs): the game's own web services. The web leaderboard's user check, the game
// server's login (accounts made on first login, kept in memory) and the bare connectivity probe that any
// host answers.
using System.Collections.Generic;

namespace Standin
{
    public static class GameRoutes
    {
        private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

        /// <summary>The LoginReModel shape the game parses.</summary>
        private class Account
        {
            public string username;
            public string displayname;
            public int money = 0;
            public int win = 0;
            public int lose = 0;
            public int lelvel = 1;
            public int crystal = 20;
            public int coin = 1000;
        }

        /// <summary>GET api/User/user?uuid=U: 200 when U is a registered leaderboard user, else 404.</summary>
        public static ServerReply LeaderboardUser(ServerRequest request)
        {
            string uuid = request.Query["uuid"];
            if (!LeaderboardUsers.IsRegistered(uuid)) return ServerReply.Text(404, "No user " + uuid);
            return ServerReply.Json(new { uuid = uuid });
        }

        /// <summary>GET galaxy/login?username=U&amp;displayname=D&amp;typelogin=T: U's account, made with the starting values on the first login.</summary>
        public static ServerReply Login(ServerRequest request)
        {
            string username = request.Query["username"];
            if (string.IsNullOrEmpty(username)) return ServerReply.Text(400, "username is required");
            Account account;
            if (!accounts.TryGetValue(username, out account))
            {
                account = new Account { username = username, displayname = request.Query["displayname"] ?? string.Empty };
                accounts[username] = account;
            }
            return ServerReply.Json(account);
        }

        /// <summary>GET / on any host: the network is up.</summary>
        public static ServerReply Probe(ServerRequest request)
        {
            return ServerReply.Text(200, "OK");
        }
    }
}
