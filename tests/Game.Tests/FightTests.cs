// Classic and limit modes: a round of each from the menu through the host, then the fight's rules
// in-process (the game run by the host's Game in this process, from its first scene).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The first two tests drive the whole game through HostRun and read only its printed screens,
/// while the rest start a fight with Fresh.Fight and then reach into the static FightManager state
/// and scene objects directly, so they depend on that static state describing the fight just
/// started.
/// </summary>
public class FightTests
{
    /// <summary>
    /// Finds the text "player: ... at (x, y)" in a screen dump and parses both numbers with the
    /// invariant culture, so a dot is always the decimal separator; if there is no match, the
    /// assertion fails and shows the whole screen.
    /// </summary>
    static Vector2 PlayerPosition(string screen)
    {
        Match m = Regex.Match(screen, @"player: .* at \((-?[\d.]+), (-?[\d.]+)\)");
        Assert.True(m.Success, screen);
        return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
    }

    [Fact]
    public void ClassicRoundFromTheMenuToGameOverAndBack()
    {
        // Each "screen" command adds one dump to the output, so four are expected; the stick is
        // held right throughout, sprinting lasts only for the one-second wait, and the round must
        // be over by the third dump, 30 seconds later.
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 1.5", "tap jumpClassicMode", "wait 2", "screen",
            "stick 1 0", "tap speedButtonPress", "wait 1", "screen", "tap speedButtonRelease",
            "wait 30", "screen", "tap jumpBackMain", "wait 1", "screen");
        string[] s = HostRun.Screens(output);
        Assert.Equal(4, s.Length);

        Assert.StartsWith("scene: fight", s[0]);
        Assert.Equal("36", HostRun.Label(s[0], "lengthLabel"));
        Assert.Equal("0", HostRun.Label(s[0], "killLabel"));
        // Label gives null for a label that is not on the screen, so this checks that classic mode
        // shows no clock at all.
        Assert.Null(HostRun.Label(s[0], "timeLabel"));
        Assert.False(string.IsNullOrEmpty(HostRun.Label(s[0], "rank1Name")));
        Assert.False(string.IsNullOrEmpty(HostRun.Label(s[0], "rank10Length")));
        Assert.Contains("snakes: 14", s[0]);
        Assert.Matches(@"food: [1-9]", s[0]);

        Assert.Contains("sprinting", s[1]);
        // With the stick held right and sprinting for one second, the x coordinate has to grow by
        // more than one unit; on failure both screens are printed.
        Assert.True(PlayerPosition(s[1]).x > PlayerPosition(s[0]).x + 1f, s[0] + s[1]);

        Assert.StartsWith("scene: gameOver", s[2]);
        int length = int.Parse(HostRun.Label(s[2], "lengthLabel"));
        Assert.True(length >= GameConfig.defaultBodyLen);
        Assert.True(int.Parse(HostRun.Label(s[2], "maxLengthLabel")) >= length);
        Assert.Matches(@"^\d+$", HostRun.Label(s[2], "killLabel"));
        string gold = HostRun.Label(s[2], "commMoneyNumLabel");
        Assert.Matches(@"^\+\d+$", gold);

        Assert.StartsWith("scene: main", s[3]);
        // The gain shown on the game-over screen without its plus sign has to equal the main menu
        // total, which holds only if a new data folder starts with no gold.
        Assert.Equal(gold.Substring(1), HostRun.Label(s[3], "GoldNumLabel"));
    }

    [Fact]
    public void LimitRoundCountsDownAndRestartsInTheSameMode()
    {
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 1.5", "tap jumpLimitMode", "wait 2.5", "screen",
            "wait 40", "screen", "tap RestartButton", "wait 2", "screen");
        string[] s = HostRun.Screens(output);
        Assert.Equal(3, s.Length);
        Assert.StartsWith("scene: fight", s[0]);
        // A round is five minutes long, so after the 2.5 s wait the clock reads 04:58; after a
        // restart and a 2 s wait it reads 04:59, which shows the clock starts again from full in
        // limit mode.
        Assert.Equal("04:58", HostRun.Label(s[0], "timeLabel"));
        Assert.Contains("snakes: 14", s[0]);
        Assert.StartsWith("scene: gameOver", s[1]);
        Assert.StartsWith("scene: fight", s[2]);
        Assert.Equal("04:59", HostRun.Label(s[2], "timeLabel"));
    }

    // ---- in-process: the rules the rounds rest on ----

    static Transform Head(GameObject headAll) => headAll.transform.Find("head");
    static BodyManager Body(GameObject headAll) => Head(headAll).GetComponent<BodyManager>();
    /// <summary>
    /// This is worked out again on every call, so after a kill index 0 can be a different snake.
    /// </summary>
    static List<GameObject> Enemies() => FightManager._instance.allSortSnakeList.Where(g => g != FightManager.playerHeadAll).ToList();

    /// <summary>Puts an enemy's head on a segment of the player's body for the next fixed step.</summary>
    static GameObject RunEnemyIntoPlayer(Game game, int enemy)
    {
        GameObject e = Enemies()[enemy];
        List<GameObject> segments = Body(FightManager.playerHeadAll).bodyList;
        // Moves the whole enemy object so its position matches the player's last body segment; the
        // wait lets one physics step detect the collision.
        e.transform.position = segments[segments.Count - 1].transform.position;
        game.Execute("wait 0.06");
        return e;
    }

    [Fact]
    public void EatingFoodGrowsByOneAndADeadSnakesBodyByThree()
    {
        Game game = Fresh.Fight("jumpClassicMode");
        GameObject player = FightManager.playerHeadAll;
        int length = Body(player).bodyLen;
        // Chooses food more than 2 units from the player, so the growth measured next can only
        // come from this item being moved onto the head.
        GameObject food = GameObject.FindGameObjectsWithTag("food").First(f => Vector2.Distance(f.transform.position, player.transform.position) > 2f);
        food.transform.position = player.transform.position;
        game.Execute("wait 0.06");
        Assert.Equal(length + 1, Body(player).bodyLen);
        // The food object still exists but has moved, so eating it moves the item rather than
        // destroying it.
        Assert.True(food != null && Vector2.Distance(food.transform.position, player.transform.position) > 0.5f, "eaten food goes elsewhere");

        GameObject enemy = Enemies()[0];
        // bodyList.Count - 1 is used as the segment count in these tests, so Skip(1) keeps only
        // the real segments; the list is copied before the snake dies.
        List<GameObject> segments = Body(enemy).bodyList.Skip(1).ToList();
        Head(enemy).GetComponent<head>().pveDie();
        game.Execute("wait 0.02");
        // The destroyed enemy compares equal to null, and it is also gone from the sorted snake
        // list.
        Assert.True(enemy == null);
        Assert.DoesNotContain(enemy, FightManager._instance.allSortSnakeList);
        Assert.All(segments, s => Assert.True(s.GetComponent<body>().isDie));
        segments[0].transform.position = player.transform.position;
        game.Execute("wait 0.06");
        // One food adds 1 and one dead segment adds 3: from a length of 36, it is 37 after the
        // food and 40 after the segment.
        Assert.Equal(length + 4, Body(player).bodyLen);
        Assert.True(segments[0] == null, "an eaten dead segment is gone");
        Assert.Equal((length + 4).ToString(), Fresh.Label(game, "lengthLabel"));
    }

    [Fact]
    public void ASnakeRunningIntoAnotherSnakesBodyDies()
    {
        Game game = Fresh.Fight("jumpClassicMode");
        string name = FightManager.playerHeadAll.transform.Find("name").GetComponent<HeadName>().cName;
        GameObject enemy = RunEnemyIntoPlayer(game, 0);
        Assert.True(enemy == null);
        Assert.DoesNotContain(enemy, FightManager._instance.allSortSnakeList);
        Assert.Equal("1", Fresh.Label(game, "killLabel"));
        Assert.Equal("FIRST BLOOD", Fresh.Label(game, "msgLabel"));
        Assert.Equal(name, Fresh.Label(game, "winNameLabel"));

        // The player into an AI snake's body, once the spawn shield is over.
        head player = Head(FightManager.playerHeadAll).GetComponent<head>();
        // Waits out the rest of the spawn shield plus 0.1 s, using the invariant culture so the
        // wait command gets a dot as its decimal separator.
        game.Execute("wait " + (player.notDieEndTime - Time.time + 0.1f).ToString(CultureInfo.InvariantCulture));
        Assert.False(player.iGameOver);
        FightManager.playerHeadAll.transform.position = Body(Enemies()[0]).bodyList.Last().transform.position;
        game.Execute("wait 0.06");
        Assert.True(player.iGameOver);
        // Game over switches scenes after about a second, so 1.1 s is waited here and in the other
        // tests before the scene name is checked.
        game.Execute("wait 1.1");
        Assert.Equal("gameOver", Engine.SceneName);
        // The kill made earlier in the round is still shown on the game-over screen.
        Assert.Equal("1", Fresh.Label(game, "killLabel"));
    }

    [Fact]
    public void KillsInARowWithinAMinuteAreAnnouncedAsStreaks()
    {
        Game game = Fresh.Fight("jumpClassicMode");
        head player = Head(FightManager.playerHeadAll).GetComponent<head>();
        RunEnemyIntoPlayer(game, 0);
        Assert.Equal("FIRST BLOOD", Fresh.Label(game, "msgLabel"));

        // Another snake's kill while an announcement is up gets the plain "A  Kill  B" line.
        GameObject killer = Enemies()[0], victim = Enemies()[1];
        // A kill between two AI snakes is reported with both names and two spaces around "Kill";
        // this text is searched for in the whole screen, not in msgLabel.
        string names = killer.transform.Find("name").GetComponent<HeadName>().cName + "  Kill  " + victim.transform.Find("name").GetComponent<HeadName>().cName;
        victim.transform.position = Body(killer).bodyList.Last().transform.position;
        game.Execute("wait 0.06");
        Assert.Contains(names, game.Screen());
        // The plain kill line does not replace the announcement that is already showing.
        Assert.Equal("FIRST BLOOD", Fresh.Label(game, "msgLabel"));

        RunEnemyIntoPlayer(game, 0);
        Assert.Equal("DOUBLE KILL", Fresh.Label(game, "msgLabel"));
        RunEnemyIntoPlayer(game, 0);
        Assert.Contains(Fresh.Label(game, "msgLabel"), new[] { "TRIPLE KILL", "KILLING SPREE" }); // streak or total first, at random
        // iContinueKill counts the current streak, so three quick kills give 3 whatever text was
        // drawn.
        Assert.Equal(3, player.iContinueKill);

        // More than a minute after the last kill the streak starts again; the total still counts.
        player.iLastKillTime -= 61f;
        RunEnemyIntoPlayer(game, 0);
        Assert.Equal(1, player.iContinueKill);
        Assert.Equal("4", Fresh.Label(game, "killLabel"));
        // With the streak reset, the fourth kill overall is what gets announced.
        Assert.Equal("DOMINATING", Fresh.Label(game, "msgLabel"));
    }

    [Fact]
    public void TheLimitClockEndsTheRoundAndLostEnemiesAreReplaced()
    {
        Game game = Fresh.Fight("jumpLimitMode");
        Assert.Equal("04:59", Fresh.Label(game, "timeLabel"));
        Head(Enemies()[0]).GetComponent<head>().pveDie();
        game.Execute("wait 0.02");
        // allSortSnakeList includes the player, so a full limit field is limitEnemyNum + 1 snakes;
        // one death leaves limitEnemyNum, and within a second a new enemy brings the count back.
        Assert.Equal(GameConfig.limitEnemyNum, FightManager._instance.allSortSnakeList.Count);
        game.Execute("wait 1");
        Assert.Equal(GameConfig.limitEnemyNum + 1, FightManager._instance.allSortSnakeList.Count);

        // Five minutes of play are too long for a test: the clock is set near its end.
        typeof(FightManager).GetField("countTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(FightManager._instance, 2f);
        game.Execute("wait 2");
        Assert.Equal("00:00", Fresh.Label(game, "timeLabel"));
        // Running out of time does not mark the player dead; the scene still changes one second
        // later.
        Assert.False(Head(FightManager.playerHeadAll).GetComponent<head>().iGameOver);
        game.Execute("wait 1");
        Assert.Equal("gameOver", Engine.SceneName);
    }

    [Fact]
    public void GoldComesFromKillsAndLengthAndReachesTheServer()
    {
        Game game = Fresh.Fight("jumpClassicMode");
        Assert.Equal("0", Fresh.Label(game, "collectGoldNumLabel"));
        FightManager.bPlayerStopMoveFlag = true;
        // The kill counter is written directly; the wait lets the gold label update from it.
        FightManager.kill = 1;
        game.Execute("wait 0.02");
        Assert.Equal("1", Fresh.Label(game, "collectGoldNumLabel")); // a kill counts however short the snake
        // Setting bodyLen to 200 adds the length share of the gold, worked out on the next line.
        Body(FightManager.playerHeadAll).bodyLen = 200;
        FightManager.kill = 2;
        game.Execute("wait 0.02");
        // 2 kills + (int)(log2(200 / 50) + 1.1) = 2 + 3
        Assert.Equal("5", Fresh.Label(game, "collectGoldNumLabel"));
        Assert.Contains("Gold  +1", game.Screen());

        Head(FightManager.playerHeadAll).GetComponent<head>().game_over();
        game.Execute("wait 1.1");
        Assert.Equal("gameOver", Engine.SceneName);
        // The game-over screen shows the gold gained in the round with a plus sign, and its length
        // label matches the static FightManager.playerLength.
        Assert.Equal("+5", Fresh.Label(game, "commMoneyNumLabel"));
        Assert.Equal(FightManager.playerLength.ToString(), Fresh.Label(game, "lengthLabel"));
        game.Execute("tap jumpBackMain");
        game.Execute("wait 0.5");
        // The menu total is the 5 gold gained in this round.
        Assert.Equal("5", Fresh.Label(game, "GoldNumLabel"));
    }

    [Fact]
    public void SprintingDropsFoodFromTheTailAsItShrinks()
    {
        Game game = Fresh.Fight("jumpClassicMode");
        // CancelInvoke stops the spawner's scheduled calls, so no new enemy appears after the
        // enemies are killed on the next line.
        EnemySpawn._instance.CancelInvoke();
        foreach (GameObject e in Enemies()) Head(e).GetComponent<head>().pveDie();
        GameObject player = FightManager.playerHeadAll;
        // Cuts the player down to 5 segments, so each segment lost while sprinting is easy to
        // count.
        Body(player).sub_body_len(player, 5);
        game.Execute("wait 0.02");
        Assert.Equal(5, Body(player).bodyList.Count - 1);
        // Food named midFood is counted before the sprint, so only the drops made while sprinting
        // are measured.
        int dropped = GameObject.FindGameObjectsWithTag("food").Count(f => f.name.StartsWith("midFood"));

        // Four drops at 0.5 s: from 31 the body loses its last segment at 30.
        game.Execute("tap speedButtonPress");
        // 2.1 s covers four 0.5 s drops with a small margin.
        game.Execute("wait 2.1");
        Assert.Equal(4, Body(player).bodyList.Count - 1);
        Assert.Equal(dropped + 4, GameObject.FindGameObjectsWithTag("food").Count(f => f.name.StartsWith("midFood")));
        game.Execute("tap speedButtonRelease");
        // Releasing the speed button stops the sprint at once, without any wait.
        Assert.DoesNotContain("sprinting", game.Screen());
    }

    [Fact]
    public void TheItemHintShowsUntilFourPressesThenTheSpeedUpHintUntilOne()
    {
        // The same data folder is passed to both fights, so the press counts saved in the first
        // fight are read back in the second.
        string data = HostRun.NewDataFolder();
        Game game = Fresh.Fight("jumpClassicMode", data);
        for (int i = 0; i < 3; i++) game.Execute("tap clickUseItemBtn");
        // Three presses are below the threshold of four, so the item hint is still shown and the
        // speed-up hint is not shown yet.
        Assert.Contains("hint shown: UseItemShouShi", game.Screen());
        Assert.DoesNotContain("hint shown: SpeedUpShouShi", game.Screen());
        game.Execute("tap clickUseItemBtn");
        Assert.DoesNotContain("hint shown: UseItemShouShi", game.Screen());
        Assert.Contains("hint shown: SpeedUpShouShi", game.Screen());
        game.Execute("tap clickSpeedUpBtn");
        // A single press of the speed-up button removes that hint, and no hint is left on screen.
        Assert.DoesNotContain("hint shown", game.Screen());

        game = Fresh.Fight("jumpClassicMode", data); // the presses were saved
        Assert.DoesNotContain("hint shown", game.Screen());
    }
}
