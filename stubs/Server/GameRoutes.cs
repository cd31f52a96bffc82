// Stand-in server (see Server.cs): the game's own web services. The web leaderboard (sign-up with a voucher
// the site knows, user check, score posts, the all-time and daily rankings; users in LeaderboardUsers), the
// game server's login (accounts made on first login, kept in memory) and the bare connectivity probe that
// any host answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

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

        /// <summary>The vouchers the leaderboard site accepts at sign-up.</summary>
        private static readonly string[] vouchers = { "WELCOME", "PILOT100", "FRIENDS" };

        /// <summary>The sign-up body (the game's GiftCodeControl.User).</summary>
        private class SignUp
        {
            public string Voucher;
            public string Uuid;
            public string Name;
            public string Email;
        }

        /// <summary>The score body (the game's GiftCodeControl.Leaderboard).</summary>
        private class ScorePost
        {
            public string Uuid;
            public int Score;
            public int IncrementalScore;
        }

        /// <summary>POST api/User {Voucher, Uuid, Name, Phone, Email}: registers the user; 404 for an unknown voucher, 401 when the name or e-mail is taken.</summary>
        public static ServerReply RegisterUser(ServerRequest request)
        {
            SignUp user = JsonConvert.DeserializeObject<SignUp>(request.Body);
            if (user == null || string.IsNullOrEmpty(user.Uuid)) return ServerReply.Text(400, "Uuid is required");
            if (!vouchers.Contains(user.Voucher)) return ServerReply.Text(404, "The code is invalid");
            if (LeaderboardUsers.IsTaken(user.Name, user.Email)) return ServerReply.Text(401, "The name or e-mail is already registered");
            LeaderboardUsers.Register(user.Uuid, user.Name, user.Email);
            return ServerReply.Json(new { uuid = user.Uuid, name = user.Name });
        }

        /// <summary>POST api/Leaderboard {Uuid, Score, Id, IncrementalScore}: a registered user's score and today's incremental score.</summary>
        public static ServerReply PostScore(ServerRequest request)
        {
            ScorePost post = JsonConvert.DeserializeObject<ScorePost>(request.Body);
            if (post == null || !LeaderboardUsers.PostScore(post.Uuid, post.Score, post.IncrementalScore))
                return ServerReply.Text(404, "No user " + post?.Uuid);
            return ServerReply.Json(new { uuid = post.Uuid, score = post.Score });
        }

        /// <summary>GET api/Leaderboard/leaderboarduser?uuid=U&amp;startingRecordNumber=N&amp;pageSize=S: the all-time ranking.</summary>
        public static ServerReply Ranking(ServerRequest request)
        {
            return RankingPage(request, LeaderboardUsers.Ranking(null));
        }

        /// <summary>GET api/Leaderboard/leaderboarduser/day?...&amp;date=D: the ranking of day D's incremental scores (D as yyyy-MM-dd).</summary>
        public static ServerReply DailyRanking(ServerRequest request)
        {
            DateTime day;
            if (!DateTime.TryParseExact(request.Query["date"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                return ServerReply.Text(400, "Bad date " + request.Query["date"]);
            return RankingPage(request, LeaderboardUsers.Ranking(day.Date));
        }

        /// <summary>{user: {position, name, score} of uuid U (position 0 when not ranked), leaderboard: [{uuid, name, score}] from record N, S of them}.</summary>
        private static ServerReply RankingPage(ServerRequest request, List<LeaderboardUsers.Entry> ranking)
        {
            int start, size;
            int.TryParse(request.Query["startingRecordNumber"], out start);
            int.TryParse(request.Query["pageSize"], out size);
            int index = ranking.FindIndex(e => e.uuid == request.Query["uuid"]);
            object user = index < 0 ? new { position = 0, name = string.Empty, score = 0 }
                : new { position = index + 1, name = ranking[index].name, score = ranking[index].score };
            return ServerReply.Json(new { user = user, leaderboard = ranking.Skip(start).Take(size) });
        }
    }
}
