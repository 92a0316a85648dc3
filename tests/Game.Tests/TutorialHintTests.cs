/*
 * Checks that the mode-choice hints appear one at a time and move on as modes are chosen. The
 * first test runs the game host twice on one data folder, tapping the royale mode in the first run
 * and reading the hint labels in each. The second test drives a NewbeeControl directly with five
 * hint objects, clicking each mode in turn and checking which hint is active. It then reloads the
 * save data to confirm the choice was kept.
 */
using UnityEngine;
using Xunit;

public class TutorialHintTests
{
    [Fact]
    public void TheFirstHintGoesOnceItsModeIsChosen()
    {
        // Both runs share this folder, so the second run sees whatever the first run left in it.
        string data = HostRun.NewDataFolder();
        // The second run relies on the royale tap being kept in this folder after quit.
        string first = HostRun.Run(data, "wait 0.5", "screen", "tap jumpPveRoyaleMode", "quit");
        Assert.Equal("☝", HostRun.Label(first, "RoyaleButtonHint"));
        Assert.Null(HostRun.Label(first, "ClassicButtonHint"));

        string second = HostRun.Run(data, "wait 0.5", "screen", "quit");
        Assert.Null(HostRun.Label(second, "RoyaleButtonHint"));
        Assert.Equal("☝", HostRun.Label(second, "ClassicButtonHint"));
    }

    /// <summary>One hint at a time, in the code's order; choosing a mode moves on to the next.</summary>
    [Fact]
    public void HintsComeInTheCodeOrderUntilAllModesAreChosen()
    {
        Engine.Reset();
        Engine.DataPath = HostRun.NewDataFolder();
        // Zeroed flags mark every mode as not yet chosen, so the royale hint should come first.
        GameSaveData.bNewPveRoyaleFlag = GameSaveData.bNewClassicModeFlag = GameSaveData.bNewPveBlockModeFlag = 0;
        GameSaveData.bNewSkyModeFlag = GameSaveData.bNewColorModeFlag = 0;
        NewbeeControl hints = new GameObject("NewbeeControl").AddComponent<NewbeeControl>();
        GameObject[] shown = {
            hints.pveRoyaleShouShi = new GameObject("royale"), hints.classicModeShouShi = new GameObject("classic"),
            hints.pveBlockShouShi = new GameObject("block"), hints.skyModeShouShi = new GameObject("sky"),
            hints.colorModeShoushi = new GameObject("color") };
        int[] modes = { GameConfig.pveRoyaleMode, GameConfig.classicMode, GameConfig.pveBlockMode, GameConfig.pveSkyMode, GameConfig.pveColorMode };
        // The loop runs one step past the last mode: at i == 5 every mode is chosen and no hint
        // may be active.
        for (int i = 0; i <= modes.Length; i++)
        {
            hints.checkShowOneShoushi();
            // Only hint i is active. For example, at i = 1 only "classic" shows, because royale
            // was clicked in the step before.
            for (int j = 0; j < shown.Length; j++) Assert.Equal(i == j, shown[j].activeSelf);
            if (i < modes.Length) hints.recordClick(modes[i]);
        }
        // Clearing the flag in memory and then loading shows that recordClick wrote it to the save
        // data.
        GameSaveData.bNewPveRoyaleFlag = 0;
        GameSaveData.Load();
        Assert.Equal(1, GameSaveData.bNewPveRoyaleFlag);
    }
}
