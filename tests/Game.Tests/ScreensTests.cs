/*
 * Drives the game's menu screens end to end through scripted host runs and reads the printed
 * screen dumps, label values and the server JSON file left on disk. A run takes a data folder and
 * commands such as wait, tap, type, screen and quit, and returns everything the game printed. The
 * later tests call the screen components directly, through reflection where the handler is
 * non-public, to pin down the rename limits, the say-tag translation, the once-a-minute rating
 * chat and the ranking client's reply handling. Tests that touch the shared static Engine state
 * reset it first, and restore any global flags they change.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The menu's screens: name, rank, chat, comment, help (one run each), then the rules they rest on.
public class ScreensTests
{
    // A player whose device already has an avatar on the game server, with records, gold, a gift pack and chat history.
    static string SeededPlayer()
    {
        // Each call makes its own folder, so runs never share saves or server state.
        string data = HostRun.NewDataFolder();
        // This device id is the account key in the server file below, so the game logs into the
        // seeded account and its avatar 1.
        File.WriteAllText(Path.Combine(data, "device-id"), "screens-test");
        // Each avatar prop here feeds a label checked later, e.g. maxClassicLength 42 shows as
        // classicLengthLabel "42", and libao 1 shows as "Have".
        File.WriteAllText(Path.Combine(data, "kbengine_server.json"), @"{""lastDbid"":1,
            ""accounts"":{""screens-test"":{""password"":""111111"",""avatars"":[1]}},
            ""avatars"":{""1"":{""dbid"":1,""props"":{""name"":""Tester"",""gold"":120,""libao"":1,""maxClassicLength"":42,
                ""maxClassicKill"":7,""maxLimitLength"":55,""maxLimitKill"":3,""maxPvpFreeLength"":66,""maxPvpFreeKill"":4,
                ""maxPveRoyaleChicken"":2,""maxPveBlockScore"":9}}},
            ""chat"":[""[Old]say:  hi""]}");
        return data;
    }

    /// <summary>
    /// Regex.Escape makes dots, brackets and slashes in the part literal, so this counts plain
    /// non-overlapping occurrences.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    [Fact]
    public void NameScreenShowsRecordsGoldAndPacksAndRenames()
    {
        string data = SeededPlayer();
        // The opening 3-second wait lets the login finish; the chat test shows the menu still
        // connecting at 0.2 seconds.
        string run = HostRun.Run(data, "wait 3", "tap jumpName", "wait 0.5", "screen",
            "type inputTextLabel Neo Snake", "tap confirmName", "wait 0.5", "screen", "tap jumpBackMain", "wait 1", "screen", "quit");
        // Cutting at the echoed confirm tap keeps only the first dump, so the record labels are
        // read before the rename changes anything.
        string nameScreen = run.Substring(0, run.IndexOf("> Name.confirmName"));
        Assert.Contains("scene: name", nameScreen);
        foreach (var (label, text) in new[] { ("classicLengthLabel", "42"), ("classicKillLabel", "7"), ("limitLengthLabel", "55"),
            ("limitKillLabel", "3"), ("pvpFreeLengthLabel", "66"), ("pvpFreeKillLabel", "4"), ("pveRoyaleChickenLabel", "2"),
            ("pveBlockScore", "9"), ("goldMoneyLabel", "120"), ("libaoLabel", "Have"), ("removeadLabel", "Go to Shop") })
            Assert.Equal(text, HostRun.Label(nameScreen, label));
        // The rename result is read from anywhere in the run, since the message shows on the name
        // screen after the confirm tap.
        Assert.Contains("  retMsgLabel: Rename successful", run);
        // LastIndexOf finds the final dump and +7 skips "scene: ", so StartsWith checks the scene
        // name the run ended on.
        Assert.StartsWith("main", run.Substring(run.LastIndexOf("scene: ") + 7));
        Assert.Equal("Neo Snake", HostRun.Label(run, "NameLabel"));
        // The new name must reach the server file, and the second run on the same folder shows it
        // still there after a restart.
        Assert.Contains("\"Neo Snake\"", File.ReadAllText(Path.Combine(data, "kbengine_server.json")));
        Assert.Equal("Neo Snake", HostRun.Label(HostRun.Run(data, "wait 0.5", "screen", "quit"), "NameLabel"));
    }

    [Fact]
    public void RankScreenShowsTheBestsAndAsksTheRankingServer()
    {
        string run = HostRun.Run(SeededPlayer(), "wait 3", "tap achievement", "wait 2", "screen", "quit");
        Assert.Contains("scene: rank", run);
        Assert.Equal("42", HostRun.Label(run, "classicLengthLabel"));
        Assert.Equal("7", HostRun.Label(run, "classicKillLabel"));
        Assert.Equal("55", HostRun.Label(run, "limitLengthLabel"));
        Assert.Equal("3", HostRun.Label(run, "limitKillLabel"));
        // Only the start of the request is checked, so the rank screen must ask the ranking server
        // for the limit_length list.
        Assert.Contains("RankServer: get_rank_data {\"func\":\"get_rank_data\",\"key\":\"limit_length\"", run);
    }

    [Fact]
    public void ChatNeedsLoginThenShowsHistoryAndSendsToListAndBanner()
    {
        // jumpChat is tapped once at 0.2 seconds, before login, and again after 3 more seconds,
        // once connected.
        string run = HostRun.Run(SeededPlayer(), "wait 0.2", "tap jumpChat", "screen", "wait 3", "tap jumpChat", "wait 0.5", "screen",
            "type inputTextLabel hello all", "tap clickSendChatMsg", "wait 0.5", "screen", "tap jumpBackMain", "wait 0.5", "screen", "quit");
        // Skip(1) drops the text before the first dump, so screens[0..3] are the four dumps in
        // order, each starting with its scene name.
        string[] screens = run.Split("scene: ").Skip(1).ToArray();
        Assert.StartsWith("main", screens[0]);
        Assert.Contains("gui: Connecting to server, please try again later", screens[0]);
        Assert.StartsWith("chat", screens[1]);
        Assert.Contains("textlist1| [Old]say:  hi", screens[1]);
        // The bracketed sender tag is matched by pattern because the seed does not fix its text.
        Assert.Matches(@"textlist1\| \[\S.*\]say:  hello all", screens[2]);
        Assert.StartsWith("main", screens[3]);
        // Back on the menu, the sent message also appears on the gui banner line.
        Assert.Matches(@"gui: \[.+\]say:  hello all", screens[3]);
    }

    [Fact]
    public void RatingGivesGoldPostsOneChatMessageAndOpensTheStore()
    {
        string data = HostRun.NewDataFolder();
        // jumpComment is tapped twice only 0.5 seconds apart, inside one minute.
        string run = HostRun.Run(data, "wait 3", "tap jumpCommentButton", "wait 0.5", "tap jumpComment", "wait 0.5",
            "tap jumpComment", "wait 0.5", "tap jumpBackMain", "wait 0.5", "screen", "quit");
        Assert.Equal("1000", HostRun.Label(run, "GoldNumLabel"));
        // The store page opens on each of the two taps.
        Assert.Equal(2, Count(run, "OpenURL market://details?id=com.example.tanchishelaizhan"));
        string server = File.ReadAllText(Path.Combine(data, "kbengine_server.json"));
        // Only one rating chat reaches the server because both taps fall within the same minute.
        Assert.Equal(1, Count(server, "]say:  I give this game 5 stars in Google Play Store, And get 1000 Gold."));
    }

    [Fact]
    public void HelpButtonsReachTheAdSdkAndBackReturnsToTheMenu()
    {
        string[] buttons = { "initBanner", "UILoadAndShow", "loadAndShow", "UIInit", "initInsert", "showInsert" };
        string run = HostRun.Run(HostRun.NewDataFolder(), new[] { "wait 1", "tap jumpHelp", "wait 0.2" }
            .Concat(buttons.Select(b => "tap " + b)).Concat(new[] { "tap jumpBackMain", "wait 0.5", "screen", "quit" }).ToArray());
        // Stripping \r lets the \n end the match on any line ending, so each button must log its
        // exact SDK name on a line of its own.
        foreach (string b in buttons) Assert.Contains("XiaoMiSDK." + b + "\n", run.Replace("\r", ""));
        // Searching only after the back tap keeps the menu dump from before Help from passing this
        // check.
        Assert.Contains("scene: main", run.Substring(run.IndexOf("> Help.jumpBackMain")));
    }

    // ---- the rules ----

    static void Call(object o, string method) => o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);

    [Fact]
    public void RenameRefusesEmptyAndLongerThan16AndKeepsTheName()
    {
        // Engine statics and the save folder are reset because other tests change them.
        Engine.Reset();
        Engine.DataPath = HostRun.NewDataFolder();
        GameSaveData.cPlayerName = "Keep";
        var name = new GameObject("Name").AddComponent<Name>();
        name.inputTextLabel = new GameObject("in").AddComponent<UILabel>();
        name.retMsgLabel = new GameObject("msg").AddComponent<UILabel>();
        // An empty input is too short and 17 letters are too long, so 16 is the longest name
        // accepted.
        foreach (var (input, msg) in new[] { ("", "Input is too short, please input again...."),
            ("ABCDEFGHIJKLMNOPQ", "Input is too long, please input again....") })
        {
            name.inputTextLabel.text = input;
            Call(name, "confirmName");
            Assert.Equal(msg, name.retMsgLabel.text);
        }
        // Both refusals leave the old name and write no ES2.json save.
        Assert.Equal("Keep", GameSaveData.cPlayerName);
        Assert.False(File.Exists(Path.Combine(Engine.DataPath, "ES2.json")));
    }

    [Fact]
    public void SayTagIsLocalisedAndDroppedInArabic()
    {
        try
        {
            // In English both the traditional 說 and the simplified 说 become "say".
            Assert.Equal("[a]say: x [b]say: y", Chat.convertSayTag("[a]說: x [b]说: y"));
            I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
            Assert.Equal("[a]说: x", Chat.convertSayTag("[a]say: x"));
            // The Arabic system language drops the tag altogether, although CurrentLanguage is
            // still Chinese.
            Application.systemLanguage = SystemLanguage.Arabic;
            Assert.Equal("[a]: x [b]: y [c]: z", Chat.convertSayTag("[a]say: x [b]說: y [c]说: z"));
        }
        finally
        {
            // Both language settings are global, so they go back to English even if an assertion
            // fails.
            Application.systemLanguage = SystemLanguage.English;
            I2.Loc.LocalizationManager.CurrentLanguage = "English";
        }
    }

    /// <summary>
    /// Counts the two events a rating raises, ignoring their arguments.
    /// </summary>
    public class Recorder
    {
        public int rpcs, chats;
        public void publicAvatarRPC(string name, string data, string where) => rpcs++;
        public void sendChatMsg(string msg) => chats++;
    }

    [Fact]
    public void RatingSendsTheRpcAndOpensTheStoreEachTimeAndChatsAtMostOnceAMinute()
    {
        Engine.Reset();
        // Event registrations are global, so they are cleared before and after the test.
        KBEngine.Event.clear();
        var rec = new Recorder();
        KBEngine.Event.registerIn("publicAvatarRPC", rec, "publicAvatarRPC");
        KBEngine.Event.registerIn("sendChatMsg", rec, "sendChatMsg");
        Application.OpenedURLs.Clear();
        var comment = new GameObject("Comment").AddComponent<Comment>();
        // Trace: the first tap at 1s chats (1); the tap 59s later is under a minute, so still 1;
        // the tap 1.5s after that is 60.5s after the first chat, so 2.
        foreach (var (after, chats) in new[] { (1f, 1), (59f, 1), (1.5f, 2) })
        {
            Engine.Run(after);
            Call(comment, "jumpComment");
            // Events sit in a queue until processInEvents delivers them to the Recorder, so counts
            // are read only after it.
            KBEngine.Event.processInEvents();
            Assert.Equal(chats, rec.chats);
        }
        // The RPC and the store page are not throttled: all three taps send and open.
        Assert.Equal(3, rec.rpcs);
        Assert.Equal(3, Application.OpenedURLs.Count(u => u == "market://details?id=com.example.tanchishelaizhan"));
        KBEngine.Event.clear();
    }

    [Fact]
    public void JsonNetworkStoresTheRankingServersReplies()
    {
        Engine.Reset();
        Engine.DataPath = HostRun.NewDataFolder();
        // Starts the local ranking server that the network client talks to.
        Assert.True(RankServer.Start());
        try
        {
            var net = new GameObject("JsonNetwork").AddComponent<JsonNetwork>();
            // The other records are zeroed so that both players tie on them.
            GameSaveData.maxLimitKill = GameSaveData.maxLimitLength = GameSaveData.maxClassicKill = 0;
            foreach (var (name, length) in new[] { ("First", 50), ("Second", 80) })
            {
                // Resetting id to 0 before each registration makes the server hand out a new id, 1
                // for First and then 2 for Second.
                GameSaveData.id = 0;
                GameSaveData.cPlayerName = name;
                GameSaveData.maxClassicLength = length;
                net.regist_id();
                // One second of engine time lets the reply arrive and be handled.
                Engine.Run(1f);
            }
            Assert.Equal(2, GameSaveData.id); // ret_regist_id: the new id
            // Asking as player 1 (First, length 50): Second's 80 puts First 2nd by classic length,
            // while the tie at 0 kill gives place 1.
            GameSaveData.id = 1;
            net.get_my_rank_data();
            net.get_name_data();
            Engine.Run(1f);
            Assert.Equal(2, GameSaveData.classicLengthRank); // ret_get_my_rank_data: the places
            Assert.Equal(1, GameSaveData.limitKillRank);
            Assert.Equal("First", GameSaveData.dicNameData[1]); // ret_get_name_data: names by id
            Assert.Equal("Second", GameSaveData.dicNameData[2]);
            // Values other than whole numbers, texts and objects are logged and left out.
            var reply = (System.Collections.Generic.Dictionary<string, object>)net.convertJsonDataToDic(LitJson.JsonMapper.ToObject(
                "{\"func\":\"x\",\"id\":3,\"ok\":true,\"f\":1.5,\"list\":[1],\"none\":null,\"sub\":{\"a\":\"b\"}}"));
            // The bool, float, array and null are dropped, and the kept keys stay in input order.
            Assert.Equal(new[] { "func", "id", "sub" }, reply.Keys);

            RankServer.Stop(); // no server: the error is logged and nothing changes
            net.get_my_rank_data();
            Engine.Run(1f);
            // The failed request leaves the earlier rank of 2 in place.
            Assert.Equal(2, GameSaveData.classicLengthRank);
            // The failure goes to the log, not to Engine.Errors.
            Assert.Empty(Engine.Errors);
        }
        finally { RankServer.Stop(); }
    }
}
