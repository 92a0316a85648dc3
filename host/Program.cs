// The start: builds the scenes in code as Unity would load them, then runs typed commands from
// standard input until `quit` or until the game quits. GAME_DATA_DIR sets the data folder.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (!string.IsNullOrEmpty(data)) Engine.DataPath = data;
        RankServer.Start();
        var game = new Game(Console.Out);
        game.Start();
        Console.WriteLine("Commands: wait SECONDS, tap HANDLER, stick X Y, type OBJECT TEXT, screen, quit");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!game.Execute(line)) break;
        }
        return 0;
    }
}
