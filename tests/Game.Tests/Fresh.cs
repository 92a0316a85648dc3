// Starts the game inside the test process as a new run would: the engine and the statics that
// the start reads go back to their first values, then the host's first scene loads.
using System.IO;
using UnityEngine;
using Login = KBEngine.Login;

public static class Fresh
{
    public static StringWriter Output;

    public static Game Start(string dataFolder)
    {
        Engine.Reset();
        Engine.DataPath = dataFolder;
        KBEngine.Event.clear();
        KBEngine.Server.Online = true;
        CheckAppUpdate.iCheckUpdateState = 0;
        Login.isClone = false;
        Login.bLoginFinished = false;
        Login.playerAatar = null;
        Login.fBeginLoginTime = 0f;
        GameSaveData.cUniqId = string.Empty;
        Output = new StringWriter();
        var game = new Game(Output);
        game.Start();
        return game;
    }

    /// <summary>A fresh game taken from its menu into a fight by the mode's button (tutorial hints
    /// not yet seen).</summary>
    public static Game Fight(string modeButton, string dataFolder = null)
    {
        GameSaveData.bUseItemFlag = GameSaveData.bSpeedUpFlag = 0;
        Game game = Start(dataFolder ?? HostRun.NewDataFolder());
        game.Execute("wait 1.5");
        game.Execute("tap " + modeButton);
        game.Execute("wait 1.5");
        Xunit.Assert.Equal("fight", Engine.SceneName);
        return game;
    }

    /// <summary>A label's text on the game's screen now.</summary>
    public static string Label(Game game, string name) => HostRun.Label(game.Screen(), name);
}
