/*
 * Checks the menu's language buttons two ways. Through the host process, taps switch the menu's
 * labels to Chinese and back to English. In-process, a SetLanguage button set to an unsupported
 * language leaves the current language, a Localize label and the ScriptLocalization term as they
 * were.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void LanguageButtonsTurnTheMenuIntoChineseAndBack()
    {
        // Each HostRun.Run starts a new process with its own data folder, so the first run's
        // language choice cannot carry into the second.
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 0.5", "tap ChineseButton.OnClick", "screen");
        Assert.Equal("大逃杀", HostRun.Label(output, "RoyaleButton"));
        Assert.Equal("商店", HostRun.Label(output, "ShopButton"));

        output = HostRun.Run(HostRun.NewDataFolder(), "wait 0.5", "tap ChineseButton.OnClick", "tap jumpShop", "wait 0.5",
            "screen", "tap jumpBackMain", "wait 0.5", "tap EnglishButton.OnClick", "screen");
        Assert.Contains("ShopTitle: 商店", output);
        Assert.Equal("Battle Royale", HostRun.Label(output, "RoyaleButton"));
    }

    [Fact]
    public void AnUnknownLanguageChangesNothing()
    {
        Engine.Reset();
        LocalizationManager.CurrentLanguage = "English";
        GameObject label = new GameObject("ShopButton");
        label.AddComponent<UILabel>();
        label.AddComponent<Localize>().Term = "Shop";
        SetLanguage button = new GameObject("KlingonButton").AddComponent<SetLanguage>();
        button._Language = "Klingon";
        Engine.Step();

        button.ApplyLanguage();
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Assert.Equal("Shop", label.GetComponent<UILabel>().text);
        Assert.Equal("Shop", ScriptLocalization.Shop);

        button._Language = "Chinese";
        button.ApplyLanguage();
        Assert.Equal("商店", label.GetComponent<UILabel>().text);
        Assert.Equal("商店", ScriptLocalization.Shop);
        // CurrentLanguage is static, so it is set back to English for the tests that follow in
        // this same process.
        LocalizationManager.CurrentLanguage = "English";
    }
}
