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
}
