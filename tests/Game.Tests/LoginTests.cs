/*
 * Covers the login to the KBEngine server whose data lives in the data folder's
 * kbengine_server.json. It checks that an avatar is made on a first start and picked on later
 * ones, and that login is retried after a failed connection or a refused avatar name. It also
 * checks that server properties reach GameSaveData and the UI, and that the signature check quits
 * the game. Host runs show what a user sees; in-process runs started by Fresh.Start step engine
 * time to test the timing.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;
using Login = KBEngine.Login;

public class LoginTests
{
    [Fact]
    public void FirstStartCreatesAnAvatarAndLaterStartsSelectIt()
    {
        string data = HostRun.NewDataFolder();
        string first = HostRun.Run(data, "wait 1", "screen", "wait 2", "screen", "quit");
        Assert.Contains("gui: Connect to server...", first);
        Assert.Contains("gui: Login successful", first);

        // The second run reuses the first run's data folder. The server file read back must hold
        // exactly one avatar, and the menu must show that avatar's name.
        string second = HostRun.Run(data, "wait 3", "screen", "quit");
        Assert.Contains("gui: Login successful", second);
        using JsonDocument server = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "kbengine_server.json")));
        JsonElement avatars = server.RootElement.GetProperty("avatars");
        Assert.Single(avatars.EnumerateObject());
        string avatarName = null;
        foreach (JsonProperty a in avatars.EnumerateObject()) avatarName = a.Value.GetProperty("props").GetProperty("name").GetString();
        Assert.Equal(avatarName, HostRun.Label(second, "NameLabel"));
    }

    [Fact]
    public void WithoutTheServerLoginIsRetriedAfterAMinute()
    {
        Fresh.Start(HostRun.NewDataFolder());
        // Going offline right after Fresh.Start, before any engine time passes, makes the first
        // connection attempt fail.
        KBEngine.Server.Online = false;
        Engine.Run(3f);
        Assert.Contains("Connect(127.0.0.1:20013) is error! ", Engine.GuiTexts);
        Assert.False(Login.bLoginFinished);

        KBEngine.Server.Online = true;
        // 3 + 55 = 58 s is still short of the retry, and 8 s more (66 s) passes it, so the retry
        // lands between 58 and 66 s of game time.
        Engine.Run(55f);
        Assert.False(Login.bLoginFinished);
        Engine.Run(8f);
        Assert.True(Login.bLoginFinished);
    }

    [Fact]
    public void AFailedAvatarCreationIsAskedForAgainAtTheNextLogin()
    {
        string data = HostRun.NewDataFolder();
        // The seeded file already holds an avatar named Taken under another account, so creating
        // one with that name fails with errcode 1.
        File.WriteAllText(Path.Combine(data, "kbengine_server.json"), "{\"lastDbid\":1,\"accounts\":{\"someone\":{\"password\":\"\",\"avatars\":[1]}},"
            + "\"avatars\":{\"1\":{\"dbid\":1,\"props\":{\"name\":\"Taken\"}}}}");
        // The default name list is static and shared by all tests, so it is saved here and
        // restored in finally.
        string[] names = GameConfig.defaultEnglishUserName;
        try
        {
            GameConfig.defaultEnglishUserName = new[] { "Taken" };
            Fresh.Start(data);
            Engine.Run(3f);
            Assert.Contains("Error creating avatar, errcode=1", Engine.GuiTexts);
            Assert.False(Login.bLoginFinished);

            GameConfig.defaultEnglishUserName = new[] { "Free" };
            Engine.Run(62f);
            Assert.True(Login.bLoginFinished);
            Assert.Equal("Free", Login.playerAatar.getDefinedProperty("name"));
        }
        finally { GameConfig.defaultEnglishUserName = names; }
    }

    [Fact]
    public void ServerPropertiesReachGameSaveDataAndLua()
    {
        Fresh.Start(HostRun.NewDataFolder());
        Engine.Run(3f);
        Assert.True(Login.bLoginFinished);
        // Zeroing both records first makes 7 the new classic maximum and shows that the limit-mode
        // record is left untouched.
        GameSaveData.maxClassicKill = GameSaveData.maxLimitKill = 0;
        int gold = GameSaveData.goldMoney;

        KBEngine.Event.fireIn("sendUserRecord", "classicKill", 7);
        KBEngine.Event.fireIn("publicAvatarRPC", "addGoldMoney", "25", "cell");
        Engine.Run(0.2f);

        Assert.Equal(7, GameSaveData.maxClassicKill);
        Assert.Equal(0, GameSaveData.maxLimitKill);
        Assert.Equal(gold + 25, GameSaveData.goldMoney);
        // A second short run lets the gold label catch up with the value GameSaveData already
        // holds.
        Engine.Run(0.2f);
        Assert.Equal((gold + 25).ToString(), GameObject.Find("GoldNumLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheSignatureCheckFailsTenSecondsAfterTheMenuOpensAndQuits()
    {
        // 3 s reaches the menu and 7.5 s more passes the ten-second mark. After Application.Quit
        // is printed, no later screen may show the main menu again.
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 3", "wait 7.5", "screen", "wait 2", "screen");
        Assert.Contains("gui: Invalid Client,Please download Game From GooglePla......", output);
        Assert.Contains("Application.Quit", output);
        Assert.DoesNotContain("scene: main\n  NameLabel", output.Substring(output.IndexOf("Application.Quit")));
    }
}
