// Stand-in server (see Server.cs): the SDK's cross-promotion ads. The server keeps a list of promoted games
// and answers it as bubble ads (ads/bubble) and as the more-games list (ads/moregame), in the SDK's
// ServerResponse shape with the games' numbered keys. Their pictures are served by ImageRoutes.
using System.Collections.Generic;
using System.Linq;

namespace Standin
{
    public static class AdRoutes
    {
        private const string StoreUrl = "https://store.example/details?id=";
        private const string ImageUrl = "https://cdn.example/image?app=";

        private class Game
        {
            public string id;
            public string bundleId;
            public string name;
            public string description;
            public int reward;
        }

        private static readonly List<Game> games = new List<Game>
        {
            new Game { id = "1", bundleId = "com.example.starminer", name = "Star Miner", description = "Dig the asteroid belt for crystals", reward = 100 },
            new Game { id = "2", bundleId = "com.example.rocketrun", name = "Rocket Run", description = "Dodge meteors at full speed", reward = 200 },
            new Game { id = "3", bundleId = "com.example.moonfarm", name = "Moon Farm", description = "Grow crops under a low sky", reward = 150 },
            new Game { id = "4", bundleId = "com.example.orbitpuzzle", name = "Orbit Puzzle", description = "Line the planets up", reward = 300 },
        };

        /// <summary>GET ads/bubble: the games as bubble ads {"1": group, "2": [{"1": image, "2": store, "3": id, "4": bundle, "5": reward}]}.</summary>
        public static ServerReply Bubble(ServerRequest request)
        {
            List<object> ads = games.Select(g => (object)new Dictionary<string, object>
            {
                { "1", ImageUrl + g.bundleId + "&kind=bubble" }, { "2", StoreUrl + g.bundleId }, { "3", g.id }, { "4", g.bundleId }, { "5", g.reward },
            }).ToList();
            return SdkRoutes.Answer(0, new Dictionary<string, object> { { "1", "bubble" }, { "2", ads } });
        }

        /// <summary>
        /// GET ads/moregame?page=P&amp;count=C: page P of C games (all of them when C is 0) as
        /// [{"1": background, "2": icon, "3": store, "4": id, "5": name, "6": description, "7": bundle, "8": reward}].
        /// </summary>
        public static ServerReply MoreGames(ServerRequest request)
        {
            int page, count;
            int.TryParse(request.Query["page"], out page);
            int.TryParse(request.Query["count"], out count);
            IEnumerable<Game> chosen = count > 0 ? games.Skip(page * count).Take(count) : games;
            return SdkRoutes.Answer(0, chosen.Select(g => new Dictionary<string, object>
            {
                { "1", ImageUrl + g.bundleId + "&kind=background" }, { "2", ImageUrl + g.bundleId + "&kind=icon" }, { "3", StoreUrl + g.bundleId },
                { "4", g.id }, { "5", g.name }, { "6", g.description }, { "7", g.bundleId }, { "8", g.reward },
            }).ToList());
        }
    }
}
