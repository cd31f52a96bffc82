/*
 * Drives the register form and both leaderboards through host commands, with users seeded straight
 * into LeaderboardUsers. Each test checks the server's ranking and the rows the menu builds from
 * it. Seed registers a fresh uuid and posts its scores, and Above picks a score past every
 * existing one so that seeded users take the top ranks. Board and Rows read a panel's controller
 * and the item controllers under its content panel. Every test opens the menu through OpenMenu
 * first.
 */
using System;
using System.Linq;
using Standin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The web leaderboards and the register form, opened from the menu (Lobby -> tap to play). The stand-in
/// server's users live as long as the test process, so each test ranks its own users above the earlier ones.
/// </summary>
public class LeaderboardTests : HostTest
{
    /// <summary>
    /// The all-time and daily panels each carry their own controller, so the same helper serves
    /// both.
    /// </summary>
    private static LeaderboardController Board(GameObject panel)
    {
        return panel.GetComponent<LeaderboardController>();
    }

    private static UserLeaderboardItemController[] Rows(LeaderboardController board)
    {
        // Rows are the direct children of ContentPanel in sibling order, so index 0 is rank 1. A
        // child without the item component gives a null entry instead of being skipped.
        return board.ContentPanel.transform.Cast<Transform>().Select(t => t.GetComponent<UserLeaderboardItemController>()).ToArray();
    }

    /// <summary>A score above every one the server ranks (all time, or that day's incremental scores).</summary>
    private static int Above(DateTime? day)
    {
        // DefaultIfEmpty(0) keeps Max from throwing on an empty ranking, so a server with no
        // scores gives 1000. If the best ranked score is 5000, the result is 6000.
        return LeaderboardUsers.Ranking(day).Select(e => e.score).DefaultIfEmpty(0).Max() + 1000;
    }

    private static string Seed(string name, int score, int incremental)
    {
        string uuid = Guid.NewGuid().ToString();
        LeaderboardUsers.Register(uuid, name);
        LeaderboardUsers.PostScore(uuid, score, incremental);
        // The caller can store the returned uuid as leaderboard_token to play as this user.
        return uuid;
    }

    [Fact]
    public void RegisteringPostsTheScoreAndHidesTheRegisterButtonAndEachRefusalSaysWhy()
    {
        // Guid-based name and mail keep this registration from clashing with users that other
        // tests left on the server.
        string name = "Ann " + Guid.NewGuid().ToString("N"), mail = Guid.NewGuid().ToString("N") + "@mail.test";
        OpenMenu("pref total_high_score 1200");
        // Each failed send has exactly one field wrong: first the mail, then the code.
        Run("click btnRegister", "type inputName " + name, "type inputCode WELCOME", "type inputPhone 5550100", "type inputMail ann@mail",
            "call GiftCodeControl.sendGift", "wait 1");
        Assert.Equal("Invalid e-mail", Dialog);
        Run("type inputCode NOPE", "type inputMail " + mail, "call GiftCodeControl.sendGift", "wait 1");
        Assert.Equal("The code is invalid", Dialog);
        // Neither refused send may have created the user.
        Assert.False(LeaderboardUsers.IsTaken(name, mail));

        Run("type inputCode WELCOME", "call GiftCodeControl.sendGift", "wait 1");
        Assert.Equal("Registration Successful", Dialog);
        // The successful send stores the server's uuid as the token and posts the 1200 from
        // total_high_score.
        string token = Constants.GetLeaderboardToken();
        Assert.Contains(LeaderboardUsers.Ranking(null), e => e.uuid == token && e.name == name && e.score == 1200);
        Assert.False(Menu.registerControl.activeSelf || Menu.registerPanel.activeSelf);

        // This tries the same name with a new mail, then a new name with the same mail. Each clash
        // is refused and leaves the stored token unchanged.
        foreach (string[] taken in new[] { new[] { name, "other" + mail }, new[] { "Other " + name, mail } })
        {
            Run("call MenuEventListener.OpenRegisterPanel", "type inputName " + taken[0], "type inputMail " + taken[1], "call GiftCodeControl.sendGift", "wait 1");
            Assert.Equal("This username or e-mail is already registered", Dialog);
        }
        Assert.Equal(token, Constants.GetLeaderboardToken());
        // After quit and reopen the register button stays hidden, so the registration persists.
        Run("quit");
        OpenMenu();
        Assert.False(Menu.registerControl.activeSelf);
    }

    [Fact]
    public void TheAllTimeLeaderboardRanksUsersHighlightsThePlayerLoadsTheNextPageOnScrollAndClearsOnClose()
    {
        int top = Above(null);
        // Pilot i scores top - 10 * i. Me, at top - 5, falls between Pilot 0 and Pilot 1 and takes
        // rank 2.
        for (int i = 0; i < 150; i++) Seed("Pilot " + i, top - 10 * i, 0);
        string token = Seed("Me", top - 5, 0);
        OpenMenu("pref leaderboard_token " + token);
        LeaderboardController board = Board(Menu.leaderboardPanel);
        Run("click RankingButton", "wait 1");
        UserLeaderboardItemController[] rows = Rows(board);
        // Only the first page of 100 rows loads, although more than 150 users are ranked.
        Assert.Equal(100, rows.Length);
        Assert.Equal(new[] { "2. (YOU) Me", "2", (top - 5).ToString() }, new[] { board.YourName.text, board.YourPosition.text, board.YourPoints.text });
        Assert.Equal(new[] { "1. Pilot 0", "2. (YOU) Me", "3. Pilot 1" }, rows.Take(3).Select(r => r.Name.text));
        // Only the player's own row has its Image enabled, which is the highlight.
        Assert.Equal(new[] { false, true, false }, rows.Take(3).Select(r => r.GetComponent<Image>().enabled));

        // The next page comes six rows before the end of the list.
        Run("scroll LeaderboardController.ContentPanel " + 93 * 46, "wait 1");
        // A scroll of 93 rows of 46 units each does not yet load anything. One more row of 46
        // reaches the threshold and appends the next page.
        Assert.Equal(100, Rows(board).Length);
        Run("scroll LeaderboardController.ContentPanel 46", "wait 1");
        rows = Rows(board);
        Assert.True(rows.Length > 100);
        // Row 100 is rank 101. Me holds rank 2, so rank k from 3 up is Pilot k - 2, which makes
        // rank 101 Pilot 99 at top - 990.
        Assert.Equal(new[] { "101. Pilot 99", (top - 990).ToString() }, new[] { rows[100].Name.text, rows[100].Points.text });

        Run("click btnCloseLeaderboard");
        // Closing the board removes every row from its content panel.
        Assert.Empty(Rows(board));
    }

    [Fact]
    public void TheDailyLeaderboardRanksTodaysIncrementalScoresAndShowsAnUnregisteredPlayersLocalScore()
    {
        // The daily ranking is asked for today's UTC date and ranks incremental scores only.
        int top = Above(DateTime.UtcNow.Date);
        Seed("Daily B", 0, top - 10);
        // Daily B is seeded first but ranks second, so the order comes from the score, not from
        // the order of insertion.
        Seed("Daily A", 0, top);
        // Without a token the header shows the local incremental_score of 42 and no position;
        // total_high_score is not used here.
        OpenMenu("pref incremental_score 42", "pref total_high_score 900");
        LeaderboardController board = Board(Menu.dailyLeaderboardPanel);
        Run("click DailyRankingButton", "wait 1");
        Assert.Equal(new[] { "(YOU)", "", "42" }, new[] { board.YourName.text, board.YourPosition.text, board.YourPoints.text });
        UserLeaderboardItemController[] rows = Rows(board);
        Assert.Equal(new[] { "1. Daily A", top.ToString(), "2. Daily B", (top - 10).ToString() },
            new[] { rows[0].Name.text, rows[0].Points.text, rows[1].Name.text, rows[1].Points.text });
    }

    [Fact]
    public void WithTheServerDownTheFormReportsAnUnexpectedErrorAndTheLeaderboardStaysEmpty()
    {
        OpenMenu();
        // The server goes down only after the menu has opened, so start-up reaches it and only the
        // form and board requests fail.
        ServerDown();
        Run("click btnRegister", "type inputName Ann", "type inputCode WELCOME", "type inputMail ann@mail.test", "call GiftCodeControl.sendGift", "wait 1");
        Assert.Equal("Unexpected server error. Please, try again later", Dialog);
        // The failed send leaves the register button visible and stores no token.
        Assert.True(Menu.registerControl.activeSelf);
        Assert.Equal("", Constants.GetLeaderboardToken());

        // With no server, opening the board gives no rows and prints no exception.
        string output = Run("click RankingButton", "wait 1");
        Assert.Empty(Rows(Board(Menu.leaderboardPanel)));
        Assert.DoesNotContain("Exception", output);
    }
}
