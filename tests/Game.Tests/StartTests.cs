/*
 * Covers startup and the main menu: the saved name and gold, the Exit button, menu modes with and
 * without a scene, Lua modules being read from a downloaded bundle before the built-in resources,
 * the loading screen when no ResourceMgr is present, and a request for an unknown scene. The first
 * three tests use scripted host runs; the last two build the engine state directly and read
 * Engine's fields.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithTheSavedNameAndGoldAndExitQuits()
    {
        string data = HostRun.NewDataFolder();
        // A fresh folder still gets a generated, non-empty name and zero gold.
        string first = HostRun.Run(data, "wait 0.5", "screen", "tap Exit");
        Assert.Contains("scene: main", first);
        string name = HostRun.Label(first, "NameLabel");
        Assert.False(string.IsNullOrEmpty(name));
        Assert.Equal("0", HostRun.Label(first, "GoldNumLabel"));
        Assert.Contains("Application.Quit", first);

        // The same folder in a second run must show the name that the first run saved.
        string second = HostRun.Run(data, "wait 0.5", "screen", "quit");
        Assert.Equal(name, HostRun.Label(second, "NameLabel"));
    }

    [Fact]
    public void MenuModesWithoutARouteOnlyTurnTheSpinnerAndBlockModeLoadsItsPortraitScene()
    {
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 0.5", "tap jumpColorMode", "tap jumpSkyMode", "wait 0.5", "screen",
            "tap jumpPveBlockMode", "wait 0.5", "screen");
        // The text before the block-mode tap holds the menu dump taken after the two modes without
        // a scene.
        string menu = output.Substring(0, output.LastIndexOf("> ExtraMainMenu.jumpPveBlockMode"));
        // The trailing \n makes the scene name exactly main.
        Assert.Contains("scene: main\n", menu);
        Assert.Contains("loading spinner: turning", menu);
        Assert.Contains("scene: SnakeVsBlock (portrait)", output);
    }

    [Fact]
    public void LuaModulesComeFromTheDownloadedBundleBeforeResources()
    {
        string data = HostRun.NewDataFolder();
        string bundle = Path.Combine(data, "AssetBundles", "allluafile");
        Directory.CreateDirectory(bundle);
        string module = File.ReadAllText(Path.Combine(Engine.ResourcesPath, "userGameData.lua.txt"));
        // The bundle copy differs from the built-in module only in its starting gold, 77 instead
        // of 0.
        File.WriteAllText(Path.Combine(bundle, "userGameData.lua.txt"), module.Replace("gold = 0", "gold = 77"));

        string output = HostRun.Run(data, "wait 0.5", "screen");
        // Seeing 77 shows that the bundle copy was loaded instead of the one in Resources.
        Assert.Equal("77", HostRun.Label(output, "GoldNumLabel"));
    }

    [Fact]
    public void WithoutResourceMgrTheLoadingScreenShowsItsNoticeAndStaysAndItsExitSavesAndQuits()
    {
        Engine.Reset();
        // Scenes are registered by hand below, so no ResourceMgr exists for the update check to
        // use.
        var game = new Game(new StringWriter());
        Engine.DataPath = HostRun.NewDataFolder();
        CheckAppUpdate.iCheckUpdateState = 0;
        UILabel notice = null;
        Engine.RegisterScene("loading", () =>
        {
            CheckAppUpdate update = new GameObject("CheckAppUpdate").AddComponent<CheckAppUpdate>();
            update.noticeMsgLabel = notice = new GameObject("notice").AddComponent<UILabel>();
            update.confirmUpdateButton = new GameObject("confirm");
            update.exitGameButton = new GameObject("exit");
        });
        Engine.RegisterScene("main", () => { });
        Engine.LoadScene("loading");
        Engine.Run(0.2f);
        Assert.Equal("loading", Engine.SceneName);
        // With no ResourceMgr the update check stays on the loading scene and shows its notice.
        Assert.Equal("发现异常,请重新启动", notice.text);

        game.Tap("Exit");
        // Quit is not requested 0.5 seconds after Exit but is by 0.7, so it waits between the two.
        Engine.Run(0.5f);
        Assert.False(Engine.QuitRequested);
        Engine.Run(0.2f);
        Assert.True(Engine.QuitRequested);
        // The game is saved before it quits.
        Assert.True(File.Exists(Path.Combine(Engine.DataPath, "ES2.json")));
    }

    [Fact]
    public void AnUnknownSceneIsReportedAndTheCurrentSceneStays()
    {
        Fresh.Start(HostRun.NewDataFolder());
        Engine.Run(0.2f);
        ResourceMgr.getInstance().LoadScene("no-such-scene");
        Engine.Run(0.2f);
        // The failed load leaves the menu scene and its ExtraMainMenu object in place.
        Assert.Equal("main", Engine.SceneName);
        Assert.Contains("Scene 'no-such-scene' couldn't be loaded", Fresh.Output.ToString());
        Assert.NotNull(GameObject.Find("ExtraMainMenu"));
    }
}
