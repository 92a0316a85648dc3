// The free-for-all online mode: a round from the menu through the host and the server stand-in's
// room, then its rules in-process (the login guard, the server's entities driving the snakes, the
// records sent at game over).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using KBEngineApp = KBEngine.KBEngineApp;
using Login = KBEngine.Login;

public class PvpTests
{
    [Fact]
    public void PvpRoundInTheServersRoomFromTheMenuToGameOver()
    {
        string data = HostRun.NewDataFolder();
        // After the login the free-for-all mode is tapped and the room is dumped. The stick is
        // then held fully right for 8 s, so the second dump comes after the wall has ended the
        // round.
        string output = HostRun.Run(data, "wait 1.5", "tap jumpPvpFreeMode", "wait 2", "screen", "stick 1 0", "wait 8", "screen", "quit");
        using JsonDocument server = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "kbengine_server.json")));
        // Single fails unless the server file holds exactly one avatar, the one this run created.
        JsonElement avatar = server.RootElement.GetProperty("avatars").EnumerateObject().Single().Value.GetProperty("props");
        string name = avatar.GetProperty("name").GetString();
        string[] s = HostRun.Screens(output);
        Assert.Equal(2, s.Length);

        Assert.StartsWith("scene: fight", s[0]);
        Assert.Contains("Server: " + name + " enters the free-for-all room at", output);
        // The regex pins the player's own snake at its starting length of 36 in the dump, and the
        // length label agrees.
        Assert.Matches("player: " + name + @" at .*, length 36\n", s[0]);
        Assert.Equal("36", HostRun.Label(s[0], "lengthLabel"));
        Assert.Equal(name, HostRun.Label(s[0], "rank1Name"));
        Assert.Contains("snakes: 1", s[0]); // only the real client is in the room
        Assert.Matches(@"food: [1-9]", s[0]);

        // Steered into the right wall: the server kept the position the client sent.
        Assert.StartsWith("scene: gameOver", s[1]);
        // The server's leave line yields the x position and the final length; the y coordinate is
        // matched but not captured.
        Match left = Regex.Match(output, "Server: " + name + @" leaves the free-for-all room at \((-?[\d.]+), -?[\d.]+\), length (\d+), kills 0");
        Assert.True(left.Success, output);
        // An x above maxX − 1 puts the head against the right wall, and the length can only have
        // stayed at 36 or grown.
        Assert.True(float.Parse(left.Groups[1].Value, CultureInfo.InvariantCulture) > GameConfig.maxX - 1f, left.Value);
        Assert.True(int.Parse(left.Groups[2].Value) >= 36);
        string length = HostRun.Label(s[1], "lengthLabel");
        // The best length on the game-over screen equals this round's length, because the fresh
        // data folder holds no earlier record.
        Assert.Equal(length, HostRun.Label(s[1], "maxLengthLabel"));
        Assert.Equal("0", HostRun.Label(s[1], "killLabel"));
        // The same length is stored on the avatar and tops the server's length ranking, while the
        // top of the kill ranking is 0.
        Assert.Equal(length, avatar.GetProperty("maxPvpFreeLength").ToString());
        JsonElement ranks = server.RootElement.GetProperty("ranks");
        Assert.Equal(length, ranks.GetProperty("pvpFreeLength")[0].GetProperty("value").ToString());
        Assert.Equal("0", ranks.GetProperty("pvpFreeKill")[0].GetProperty("value").ToString());
    }

    // ---- in-process: the rules the round rests on ----

    /// <summary>A fresh game logged in and taken from its menu into the room.</summary>
    static Game Room()
    {
        // Room waits 1.5 s for the login before tapping, because the mode refuses to start until
        // the login has finished.
        Game game = Fresh.Start(HostRun.NewDataFolder());
        game.Execute("wait 1.5");
        Assert.True(Login.bLoginFinished);
        game.Execute("tap jumpPvpFreeMode");
        game.Execute("wait 1");
        Assert.Equal("fight", Engine.SceneName);
        return game;
    }

    /// <summary>
    /// These helpers reach a snake's children: the head object holds BodyManager and the name
    /// object holds HeadName.
    /// </summary>
    static BodyManager Body(GameObject headAll) => headAll.transform.Find("head").GetComponent<BodyManager>();
    static string Name(GameObject headAll) => headAll.transform.Find("name").GetComponent<HeadName>().cName;

    [Fact]
    public void BeforeLoginTheModeSaysConnectingAndTheMenuStays()
    {
        Game game = Fresh.Start(HostRun.NewDataFolder());
        // The tap comes before any engine time passes, so the login cannot have finished yet.
        game.Execute("tap jumpPvpFreeMode");
        Assert.Contains("Connecting to server, please try again later", Engine.GuiTexts);
        game.Execute("wait 2");
        Assert.True(Login.bLoginFinished);
        // The login finishes 2 s later, yet the scene is still main and nothing entered the room,
        // so the refused tap is not queued.
        Assert.Equal("main", Engine.SceneName);
        Assert.DoesNotContain("free-for-all room", Fresh.Output.ToString());
    }

    [Fact]
    public void EatingGrowsTheSnakeOnTheServerWhichRebuildsItsBody()
    {
        Game game = Room();
        GameObject player = FightManager.playerHeadAll;
        Assert.Equal(Login.playerAatar.id, player.transform.Find("head").GetComponent<head>().entityId);
        Assert.Equal(5, Body(player).bodyList.Count - 1); // 36 long
        // Only a food more than 2 units away is moved onto the head, so the growth comes from this
        // food and not from one already in reach.
        GameObject food = GameObject.FindGameObjectsWithTag("food").First(f => Vector2.Distance(f.transform.position, player.transform.position) > 2f);
        food.transform.position = player.transform.position;
        // After 0.06 s the length is 37 locally, but the body still has 5 segments. Only after the
        // server's bodyLen update, 0.1 s later, is a sixth segment built.
        game.Execute("wait 0.06");
        Assert.Equal(37, Body(player).bodyLen);
        Assert.Equal(5, Body(player).bodyList.Count - 1);
        game.Execute("wait 0.1");
        Assert.Equal(37, Login.playerAatar.getDefinedProperty("bodyLen"));
        Assert.Equal(6, Body(player).bodyList.Count - 1);
        Assert.Equal("37", Fresh.Label(game, "lengthLabel"));
    }

    [Fact]
    public void AnotherAvatarsEntityGivesASnakeThatFollowsItsPropertiesAndDiesWhenItLeaves()
    {
        Game game = Room();
        KBEngineApp app = KBEngineApp.app;
        game.Execute("stick 0 1");
        game.Execute("wait 0.3");
        // The server's copy of what the player's client sent: FLOATs, though Avatar sends doubles.
        Assert.IsType<float>(Login.playerAatar.getDefinedProperty("directionY"));

        // Another client's avatar enters the room, with the values the server keeps for an avatar.
        var props = new Dictionary<string, object>(Login.playerAatar.defined) { ["name"] = "Rival", ["bodyLen"] = 60, ["speed"] = GameConfig.speed };
        // Entity 900 is built from a copy of the player's defined properties, with only the name,
        // length and speed replaced.
        app.createEntity(900, "Avatar", props, false, false);
        app.enterWorld(900, new Vector3(-3f, -3f, 0f));
        app.updatePosition(900, new Vector3(-3f, -3f, 0f)); // the server sends its moves from then on
        game.Execute("wait 0.02");
        // Single fails unless exactly one other snake exists: the one built for entity 900.
        GameObject rival = FightManager._instance.allSortSnakeList.Single(g => g != FightManager.playerHeadAll);
        Assert.Equal("OtherPlayer", rival.transform.Find("head").tag);
        Assert.Equal("Rival", Name(rival));
        Assert.Equal(60, Body(rival).bodyLen);
        Assert.Equal(new Vector3(-3f, -3f, 0f), rival.transform.position);
        Assert.Contains("snakes: 2", game.Screen());

        // These updates take effect at once; no wait runs between the calls and the checks on
        // length, name and target.
        app.updateProperty(900, "bodyLen", 80);
        app.updateProperty(900, "name", "Rival Two");
        app.updatePosition(900, new Vector3(-2f, -3f, 0f));
        Assert.Equal(80, Body(rival).bodyLen);
        Assert.Equal("Rival Two", Name(rival));
        // Reached past SceneMgr's float reads of the server's direction, speed and time.
        Assert.Equal(new Vector2(-2f, -3f), rival.transform.Find("head").GetComponent<InputMgr>().getOtherPlayerTargetPosition());
        game.Execute("wait 0.2");
        // The server's target is (-2, -3), so after 0.2 s the head has moved right of its start at
        // -3.
        Assert.True(rival.transform.position.x > -3f, "it moves toward where the server has it");

        // The server's word of the player's kill: the announcement and the count.
        string me = Name(FightManager.playerHeadAll);
        // The third argument is the player's name, and the win label names the player. The kill
        // label shows the separate kill property update, not anything from this call.
        app.callMethod(Login.playerAatar.id, "killSoundInfo", new object[] { 1, 1, me, "Rival Two" });
        app.updateProperty(Login.playerAatar.id, "kill", 1);
        game.Execute("wait 0.02");
        Assert.Equal("FIRST BLOOD", Fresh.Label(game, "msgLabel"));
        Assert.Equal(me, Fresh.Label(game, "winNameLabel"));
        Assert.Equal("1", Fresh.Label(game, "killLabel"));

        // It leaves the room: its snake dies into food.
        app.destroyEntity(900);
        game.Execute("wait 0.02");
        // Unity's overloaded == makes a destroyed GameObject compare equal to null, which is how
        // the snake's death is detected.
        Assert.True(rival == null);
        Assert.Contains("snakes: 1", game.Screen());
        // The dead rival's remains are counted as dead snakes' bodies, so the count is at least 1.
        Assert.Matches(@"dead snakes' bodies: [1-9]", game.Screen());
    }

    [Fact]
    public void ARemoteSnakeIsPredictedFromTheTimesItsMovesWereSent()
    {
        Game game = Room();
        KBEngineApp app = KBEngineApp.app;
        app.createEntity(900, "Avatar", new Dictionary<string, object>(Login.playerAatar.defined) { ["name"] = "Rival", ["speed"] = GameConfig.speed }, false, false);
        app.enterWorld(900, new Vector3(-5f, -5f, 0f));
        for (int i = 0; i < 20; i++) // more than half of the samples kept: prediction starts
        {
            // Setting sendTime to the current Time.time gives each sample a delay of zero, so the
            // measured average delay stays near 0.
            app.updateProperty(900, "sendTime", Time.time); // sent just now: no network delay
            app.updatePosition(900, new Vector3(-5f + i * 0.1f, -5f, 0f));
            game.Execute("wait 0.1");
        }
        InputMgr rival = FightManager._instance.allSortSnakeList.Single(g => g != FightManager.playerHeadAll).transform.Find("head").GetComponent<InputMgr>();
        Assert.InRange(rival.getNetworkAvarageDiffTime(), 0f, 0.01f);
        // Moves are sent every 0.1 s with no delay, so the predict time stays close to 0.1 s,
        // hence the range 0.08 to 0.12.
        Assert.InRange(rival.getPredictTime(), 0.08f, 0.12f); // the time since the last move was sent
    }

    [Fact]
    public void DyingOnAnotherSnakeEndsTheRoundAndSendsItsRecordsToTheServer()
    {
        Game game = Room();
        KBEngineApp app = KBEngineApp.app;
        app.createEntity(900, "Avatar", new Dictionary<string, object>(Login.playerAatar.defined) { ["name"] = "Rival" }, false, false);
        app.enterWorld(900, new Vector3(-5f, -5f, 0f));
        app.updatePosition(900, new Vector3(-5f, -5f, 0f));
        app.updateProperty(Login.playerAatar.id, "kill", 2); // the server's count of the player's kills
        // The 0.1 s wait lets the rival's snake and body be built before the crash is set up.
        game.Execute("wait 0.1");
        GameObject rival = FightManager._instance.allSortSnakeList.Single(g => g != FightManager.playerHeadAll);

        // Past the spawn shield, the player runs into the rival's body.
        head player = FightManager.playerHeadAll.transform.Find("head").GetComponent<head>();
        // Zeroing notDieEndTime ends the spawn shield at once, so the collision can kill.
        player.notDieEndTime = 0f;
        // The head is moved onto the rival's last body segment, which ends the round within 0.2 s.
        FightManager.playerHeadAll.transform.position = Body(rival).bodyList.Last().transform.position;
        game.Execute("wait 0.2");
        Assert.Equal("gameOver", Engine.SceneName);
        string log = Fresh.Output.ToString();
        Assert.Contains(" leaves the free-for-all room at ", log);
        Assert.Equal("2", Fresh.Label(game, "killLabel"));
        // The kill label shows the server's count of 2. The best length equals the length at death
        // because the data folder is new.
        string length = FightManager.playerLength.ToString();
        Assert.Equal(length, Fresh.Label(game, "maxLengthLabel"));
        using JsonDocument server = JsonDocument.Parse(File.ReadAllText(KBEngine.Server.DataFile));
        JsonElement avatar = server.RootElement.GetProperty("avatars").EnumerateObject().Single().Value.GetProperty("props");
        Assert.Equal(2, avatar.GetProperty("maxPvpFreeKill").GetInt32());
        Assert.Equal(length, avatar.GetProperty("maxPvpFreeLength").ToString());
        JsonElement ranks = server.RootElement.GetProperty("ranks");
        Assert.Equal("2", ranks.GetProperty("pvpFreeKill")[0].GetProperty("value").ToString());
        Assert.Equal(length, ranks.GetProperty("pvpFreeLength")[0].GetProperty("value").ToString());
    }
}
