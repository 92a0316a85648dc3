// Battle royale: a round from the menu through the host, then the rules in-process: the bag, each
// item, the AI's item use, the danger zone's turns and drain, the winner and the rank.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoyaleTests
{
    [Fact]
    public void RoyaleRoundPlacesTerrainReleasesItemsAndUsesTheBag()
    {
        // Opens a royale round and dumps it, then presses and releases the item button to use the
        // bag's first item. It steers for 14 s until past the 15 s wave, then steers onto the
        // nearest pickup for 1 s, giving four screens.
        string output = HostRun.Run(HostRun.NewDataFolder(), "wait 1.5", "tap jumpPveRoyaleMode", "wait 2", "screen",
            "tap useItemBtnPress", "tap useItemBtnRelease", "screen", "stick -0.3 -1", "wait 14", "screen", "stick 0.22 -1", "wait 1", "screen");
        string[] s = HostRun.Screens(output);
        Assert.Equal(4, s.Length);

        Assert.StartsWith("scene: fight", s[0]);
        // Thirty snakes start alive. The ten-item bag is a fixed starting set in pickup order, and
        // the map holds no items before the first wave.
        Assert.Equal("30", HostRun.Label(s[0], "royaleAliveNumLabel"));
        Assert.Matches(@"grass: 12 \(see-through \d+\), stones: 8", s[0]);
        Assert.Contains("zone: turn 0, radius 20.48", s[0]);
        Assert.Equal("10", HostRun.Label(s[0], "royaleItemNumLabel"));
        Assert.Contains("bag: 10 (fire, bomb, telescope, bat, fire, bomb, telescope, fire, bomb, bat)", s[0]);
        // The item bar shows the bag's first three items: fire, bomb and telescope appear as
        // fireCircle, bombCircle and wangYuanJingCircle.
        Assert.Contains("item bar: fireCircle bombCircle wangYuanJingCircle", s[0]);
        Assert.Contains("items on the map: fire 0, bomb 0, telescope 0, bat 0", s[0]);

        // Using the front item, fire, leaves nine in the bag and shifts the bar by one, bringing
        // in the bat's bianfuCircle.
        Assert.Contains("in use: fire", s[1]);
        Assert.Equal("9", HostRun.Label(s[1], "royaleItemNumLabel"));
        Assert.Contains("item bar: bombCircle wangYuanJingCircle bianfuCircle", s[1]);

        // The first wave (at 15 s), and the player steered onto the nearest pickup.
        Match m = Regex.Match(s[2], @"items on the map: fire (\d+), bomb (\d+), telescope (\d+), bat (\d+); nearest: (\w+)");
        // All four counts must be positive, and the fifth group names the kind of the nearest
        // pickup.
        Assert.True(m.Success && Enumerable.Range(1, 4).All(i => int.Parse(m.Groups[i].Value) > 0), s[2]);
        int bag = int.Parse(HostRun.Label(s[2], "royaleItemNumLabel"));
        Assert.StartsWith("scene: fight", s[3]);
        // The pickup adds one to the bag and puts its kind last, since the bag keeps pickup order.
        Assert.Equal((bag + 1).ToString(), HostRun.Label(s[3], "royaleItemNumLabel"));
        Assert.Matches(@"bag: \d+ \(.*, " + m.Groups[5].Value + @"\)", s[3]);
        Assert.DoesNotContain("Exception", output);
    }

    // ---- in-process ----

    static Game Royale()
    {
        // These statics are set before Fresh.Fight starts the game, because earlier tests in this
        // process may have changed them.
        GameConfig.bTestAIPlayer = false;
        GameSaveData.maxPveRoyaleChicken = 0;
        return Fresh.Fight("jumpPveRoyaleMode");
    }

    static GameObject Player => FightManager.playerHeadAll;
    static Transform Head(GameObject headAll) => headAll.transform.Find("head");
    static Bag PlayerBag => Head(Player).GetComponent<Bag>();
    static List<GameObject> Enemies() => FightManager._instance.allSortSnakeList.Where(g => g != Player).ToList();
    static string Name(GameObject headAll) => headAll.transform.Find("name").GetComponent<HeadName>().cName;
    /// <summary>
    /// Item spawns a copy of a prefab far off at (100, 100), out of reach of any snake.
    /// </summary>
    static GameObject Item(GameObject prefab) => Object.Instantiate(prefab, new Vector3(100f, 100f, 0f), Quaternion.identity);
    /// <summary>
    /// SetPrivate writes a non-public instance field by reflection; the tests use it to move timers
    /// forward instead of waiting.
    /// </summary>
    static void SetPrivate(object o, string field, object v) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);

    /// <summary>Empties the player's bag, puts these items in it and uses the first one.</summary>
    static GameObject UseFirst(Game game, params GameObject[] prefabs)
    {
        // Clearing the bag first makes the given items its whole content, so the release tap uses
        // the first prefab.
        PlayerBag.arrItem.Clear();
        foreach (GameObject p in prefabs) PlayerBag.addItem(Item(p));
        GameObject first = PlayerBag.getItem();
        // The front item is read before the tap, because using it takes it out of the bag.
        game.Execute("tap useItemBtnRelease");
        return first;
    }

    /// <summary>Puts an enemy's head there, moving along the given direction with its AI stopped.</summary>
    static void Place(GameObject enemy, Vector2 at, Vector2 dir)
    {
        // Disabling RoyaleEnemyAI stops the placed enemy from steering off. The head's up vector
        // and InputMgr's direction are both set so they agree.
        enemy.GetComponent<RoyaleEnemyAI>().enabled = false;
        enemy.transform.position = at;
        Head(enemy).up = dir;
        Head(enemy).GetComponent<InputMgr>().setDirection(dir);
    }

    static void MoveEnemiesAwayFrom(Vector2 at, float distance)
    {
        int i = 0;
        foreach (GameObject e in Enemies())
            if (Vector2.Distance(e.transform.position, at) < distance) e.transform.position = -at.normalized * 12f + new Vector2(i % 3, i++ / 3) * 2f;
    }

    [Fact]
    public void TheRoundBringsInTheConfiguredNumberOfEnemies()
    {
        int total = GameConfig.pveRoyaleEnemyNum;
        try
        {
            GameConfig.pveRoyaleEnemyNum = 25;
            GameConfig.bTestAIPlayer = false;
            Game game = Fresh.Start(HostRun.NewDataFolder());
            game.Execute("wait 1.5");
            game.Execute("tap jumpPveRoyaleMode");
            // Every enemy that comes in, whether or not it has died since.
            var seen = new HashSet<GameObject>();
            // 150 waits of 0.02 s cover 3 s after the tap, and the set counts each enemy once
            // however often it is seen.
            for (int i = 0; i < 150; i++)
            {
                game.Execute("wait 0.02");
                if (EnemySpawn._instance != null) seen.UnionWith(EnemySpawn._instance.enemyList.Where(e => e != null));
            }
            Assert.Equal(25, seen.Count);
        }
        finally { GameConfig.pveRoyaleEnemyNum = total; }
    }

    [Fact]
    public void TheBagKeepsItemsInPickupOrderUpToTwentyAndDropsThemOnDeath()
    {
        Game game = Royale();
        RoyaleSpawn spawn = RoyaleSpawn._instance;
        // The starting bag is the same fixed ten items, in the same order, as in the host run.
        Assert.Equal(new[] { "fire", "bomb", "telescope", "bat", "fire", "bomb", "telescope", "fire", "bomb", "bat" }, PlayerBag.arrItem.Select(i => i.tag));

        // Removing eight leaves fire and bomb. refreshItemBtn is called directly because the bag
        // was changed outside its own methods.
        PlayerBag.arrItem.RemoveRange(2, 8);
        FightManager._instance.refreshItemBtn();
        Assert.Contains("item bar: fireCircle bombCircle, ", game.Screen());

        // A pickup on the map, run over by the player's head, goes to the back of the bag, hidden.
        GameObject bat = Object.Instantiate(spawn.batPrefab, Player.transform.position, Quaternion.identity);
        game.Execute("wait 0.06");
        Assert.Equal(3, PlayerBag.getItemCnt());
        Assert.Same(bat, PlayerBag.arrItem.Last());
        Assert.False(bat.activeSelf);
        Assert.Equal("3", Fresh.Label(game, "royaleItemNumLabel"));
        Assert.Contains("item bar: fireCircle bombCircle bianfuCircle, ", game.Screen());

        // Twenty at most: the rest stay where they are.
        for (int i = 0; i < 17; i++) PlayerBag.addItem(Item(spawn.telescopePrefab));
        GameObject extra = Item(spawn.bombPrefab);
        PlayerBag.addItem(extra);
        Assert.Equal(GameConfig.maxBagItem, PlayerBag.getItemCnt());
        Assert.True(extra.activeSelf);

        // First in, first out, and the item bar shows the next three.
        GameObject first = PlayerBag.getItem();
        game.Execute("tap useItemBtnPress");
        game.Execute("tap useItemBtnRelease");
        Assert.Equal("usedItem", first.tag);
        Assert.Equal("bomb", PlayerBag.getItem().tag);
        Assert.Contains("item bar: bombCircle bianfuCircle wangYuanJingCircle, ", game.Screen());

        // A dying snake's bag scatters next to it; dropped items vanish 10 s later.
        GameObject enemy = Enemies()[0];
        Bag bag = Head(enemy).GetComponent<Bag>();
        bag.arrItem.Clear();
        GameObject a = Item(spawn.firePrefab), b = Item(spawn.telescopePrefab);
        bag.addItem(a);
        bag.addItem(b);
        Vector2 at = enemy.transform.position;
        Head(enemy).GetComponent<head>().pveDie();
        foreach (GameObject dropped in new[] { a, b })
        {
            Assert.True(dropped.activeSelf);
            Vector2 d = (Vector2)dropped.transform.position - at;
            // Each dropped item lands within GameConfig.fDistanceLocId on both axes, on the
            // positive side of where the head was.
            Assert.InRange(d.x, 0f, GameConfig.fDistanceLocId);
            Assert.InRange(d.y, 0f, GameConfig.fDistanceLocId);
        }
        game.Execute("wait 1");
        Assert.True(a != null && b != null);
        // Ten seconds are taken off a's entry in dicRecyleItem instead of waited out, so only a
        // expires; b, dropped at the same moment, stays.
        RoyaleSpawn.dicRecyleItem[a] -= 10f;
        game.Execute("wait 1");
        Assert.True(a == null, "expired");
        Assert.True(b != null);
    }

    [Fact]
    public void ABombGoesOffASecondLaterHittingSnakesWithinItsRadius()
    {
        Game game = Royale();
        Vector2 pos = Head(Player).position, up = Head(Player).up;
        GameObject bomb = UseFirst(game, RoyaleSpawn._instance.bombPrefab);
        // The bomb lands GameConfig.speed units ahead of the head, along the direction it faces.
        Vector2 landing = pos + up * GameConfig.speed;
        Assert.Equal("usedItem", bomb.tag);
        Assert.True(Vector2.Distance(bomb.transform.position, landing) < 0.01f);

        // 0.85 s after the throw, near is placed 1 unit to one side of the landing point and far
        // 2.5 units to the other. The blast radius lies between these two distances.
        game.Execute("wait 0.85");
        Vector2 side = new Vector2(-up.y, up.x);
        GameObject near = Enemies()[0], far = Enemies()[1];
        Place(near, landing + side * 1.0f, side);
        Place(far, landing - side * 2.5f, -side);
        game.Execute("wait 0.06");
        // At about 0.91 s nothing has gone off. By about 1.06 s near is dead and far is alive,
        // which puts the blast close to one second after landing.
        Assert.True(bomb != null && near != null, "not yet");
        game.Execute("wait 0.15");
        Assert.True(near == null, "hit within the radius");
        Assert.True(far != null);
        Assert.False(Head(Player).GetComponent<head>().iGameOver);
        game.Execute("wait 0.1");
        Assert.True(bomb == null);
        Assert.Single(Engine.Live(), g => g.name == "bigExplodePS(Clone)"); // it goes off once
        Assert.Equal(Name(Player), Fresh.Label(game, "winNameForRoyaleLabel"));
        Assert.Equal("bombCircle", FightManager._instance.itemRoyaleSprite.spriteName);
    }

    [Fact]
    public void FireFliesStraightAheadAndKillsTheSnakeItHits()
    {
        Game game = Royale();
        Vector2 pos = Head(Player).position, up = Head(Player).up;
        GameObject fire = UseFirst(game, RoyaleSpawn._instance.firePrefab);
        game.Execute("wait 0.5");
        Vector2 flown = (Vector2)fire.transform.position - pos;
        Assert.True(Vector2.Distance(flown, up * flown.magnitude) < 0.01f, "straight ahead");
        // At 4.5 units a second, 0.5 s of flight gives 2.25 units, which falls inside the range 2
        // to 2.5.
        Assert.InRange(flown.magnitude, 2f, 2.5f); // 4.5 units a second

        GameObject victim = Enemies()[0];
        string name = Name(victim);
        // The victim is placed 0.5 units ahead of the fire, crossing its path, so the fire reaches
        // it within the next 0.1 s.
        Place(victim, (Vector2)fire.transform.position + up * 0.5f, new Vector2(-up.y, up.x));
        game.Execute("wait 0.1");
        Assert.True(victim == null);
        Assert.Equal(name, Fresh.Label(game, "loseNameForRoyaleLabel"));
        Assert.Equal("fireCircle", FightManager._instance.itemRoyaleSprite.spriteName);
        game.Execute("wait 0.2");
        Assert.True(fire == null);
        Assert.Single(Engine.Live(), g => g.name == "littleExplodePS(Clone)");

        // One that hits nothing explodes once at the end of its ten seconds.
        Fire far = Item(RoyaleSpawn._instance.firePrefab).GetComponent<Fire>();
        far.useItem(new Vector2(100f, 100f), up);
        // Moving fUsedTime back ten seconds puts this fire at the end of its ten seconds at once.
        SetPrivate(far, "fUsedTime", Time.time - 10f);
        game.Execute("wait 0.3");
        Assert.True(far == null);
        Assert.Equal(2, Engine.Live().Count(g => g.name == "littleExplodePS(Clone)"));
    }

    [Fact]
    public void TheBatNeedsASnakeInRangeThenHomesOnIt()
    {
        Game game = Royale();
        // Every snake within 4 units is moved off, so no target is in range when the bat is first
        // used.
        MoveEnemiesAwayFrom(Player.transform.position, 4f);
        PlayerBag.arrItem.Clear();
        GameObject bat = Item(RoyaleSpawn._instance.batPrefab);
        PlayerBag.addItem(bat);
        game.Execute("tap useItemBtnPress");
        Assert.Contains("bat range shown", game.Screen());
        game.Execute("tap useItemBtnRelease");
        Assert.DoesNotContain("bat range shown", game.Screen());
        // Without a target, releasing only shows No Target: the bat stays in the bag and no
        // cooldown starts.
        Assert.Contains("No Target", game.Screen());
        Assert.Same(bat, PlayerBag.getItem());
        Assert.Contains("cooldown 0.00", game.Screen());

        GameObject target = Enemies()[0];
        Vector2 up = Head(Player).up;
        // The target is placed 1.2 units to the player's side, inside the bat's range, heading the
        // same way as the player.
        Place(target, (Vector2)Player.transform.position + new Vector2(-up.y, up.x) * 1.2f, up);
        game.Execute("tap useItemBtnRelease");
        Assert.Equal(0, PlayerBag.getItemCnt());
        Assert.Same(target, bat.GetComponent<Bat>().getTargetHeadAll());
        Assert.Contains("homing on " + Name(target), game.Screen());
        LineRenderer line = bat.GetComponent<LineRenderer>();
        Assert.Equal(2, line.positions.Count);
        // Up to 40 steps of 0.1 s give the bat 4 s to reach the target; the loop stops as soon as
        // the target is destroyed.
        for (int i = 0; i < 40 && target != null; i++) game.Execute("wait 0.1");
        Assert.True(target == null, "caught");
        Assert.Equal("bianfuCircle", FightManager._instance.itemRoyaleSprite.spriteName);
    }

    [Fact]
    public void TheTelescopeWidensTheViewAndClearsTheGrassForTenSecondsAfterACooldown()
    {
        Game game = Royale();
        RoyaleSpawn spawn = RoyaleSpawn._instance;
        GameObject[] grass = GameObject.FindGameObjectsWithTag("grassland");
        GameObject telescope = UseFirst(game, spawn.telescopePrefab, spawn.firePrefab);
        Assert.Equal("fire", PlayerBag.getItem().tag);

        // A second use within the second's cooldown is refused.
        game.Execute("tap useItemBtnRelease");
        Assert.Equal(1, PlayerBag.getItemCnt());
        game.Execute("wait 0.5");
        // Halfway through its one-second change, the zoom factor is between 0.78 and 0.81, on its
        // way from 1 to its final 0.67.
        Assert.InRange(CameraFollow._instance.GetComponent<tk2dCamera>().ZoomFactor, 0.78f, 0.81f); // halfway: the zoom takes 1 s
        // While the telescope is in effect, every grass patch is half transparent at once.
        Assert.All(grass, g => Assert.Equal(0.5f, g.GetComponent<SpriteRenderer>().color.a));
        Assert.True(telescope == null);
        game.Execute("wait 0.5");
        Assert.Equal("0.67", CameraFollow._instance.GetComponent<tk2dCamera>().ZoomFactor.ToString("0.00", CultureInfo.InvariantCulture));
        game.Execute("tap useItemBtnRelease");
        Assert.Equal(0, PlayerBag.getItemCnt());

        // Ten seconds later the zoom is back to 1 and grass more than 5 units from the player is
        // opaque again. Nearer patches are left out, as the player may stand in one.
        game.Execute("wait 10");
        Assert.Equal(1f, CameraFollow._instance.GetComponent<tk2dCamera>().ZoomFactor);
        Assert.All(grass.Where(g => Vector2.Distance(g.transform.position, Player.transform.position) > 5f),
            g => Assert.Equal(1f, g.GetComponent<SpriteRenderer>().color.a));

        // Grass the player is in shows through too, until the player leaves it.
        GameObject patch = grass[0];
        patch.transform.position = Player.transform.position;
        game.Execute("wait 0.1");
        Assert.Equal(0.5f, patch.GetComponent<SpriteRenderer>().color.a);
        patch.transform.position = -Player.transform.position.normalized * 15f;
        game.Execute("wait 0.1");
        Assert.Equal(1f, patch.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void AnAISnakeMeetingThePlayerThrowsItsBombAtIt()
    {
        Game game = Royale();
        // The static fHardRate is set to 2 before the event is queued; the enemy must then throw
        // its bomb within 0.4 s.
        RoyaleSpawn.fHardRate = 2f;
        GameObject enemy = Enemies()[0];
        Bag bag = Head(enemy).GetComponent<Bag>();
        bag.arrItem.Clear();
        GameObject bomb = Item(RoyaleSpawn._instance.bombPrefab);
        bag.addItem(bomb);
        // The LD_Player event naming the player's head is queued on the enemy's AI directly,
        // without setting up a meeting on the map.
        enemy.GetComponent<RoyaleEnemyAI>().addAIEvent(RoyaleEnemyAI.AIEventType.LD_Player, Head(Player).gameObject);
        game.Execute("wait 0.4");
        Assert.Equal("usedItem", bomb.tag);
        Assert.Equal(0, bag.getItemCnt());
        // The bomb records the enemy as its thrower and is not marked as coming from the player.
        Assert.Same(enemy, bomb.GetComponent<UsedItem>().getFromHeadAll());
        Assert.False(bomb.GetComponent<Bomb>().bFromPlayer);
    }

    [Fact]
    public void TheZoneShrinksOnItsTurnAndDrainsSnakesOutsideToDeath()
    {
        Game game = Royale();
        RoyaleSpawn spawn = RoyaleSpawn._instance;
        // The player is held still and shielded from crashes (not from the zone) all along.
        FightManager.bPlayerStopMoveFlag = true;
        Head(Player).GetComponent<head>().notDieEndTime = Time.time + 30f;
        // Both timers are set 44.9 s into the round, so the 45 s start of turn 1 falls within the
        // next 0.2 s. The target radius then halves from 20.48 to 10.24.
        SetPrivate(spawn, "fProcessTime", 44.9f); // 45 s into the round
        SetPrivate(spawn, "fStartTime", Time.time - 44.9f);
        game.Execute("wait 0.2");
        Assert.Equal(1, RoyaleSpawn.iPoisonTurn);
        Assert.Equal(10.24f, RoyaleSpawn.fTarPoisonRadius);
        Assert.Contains("Items appear in the game\nDanger zone will spread", game.Screen());
        Assert.Equal(0.8f, spawn.targetPoisionCircleSprite.transform.localScale.x, 3);

        // Moving fProcessTime to 59.9 s puts the start of the spread at 60 s inside the next 0.2
        // s.
        SetPrivate(spawn, "fProcessTime", 59.9f);
        game.Execute("wait 0.2");
        Assert.Contains("Danger zone is spreading", game.Screen());
        game.Execute("wait 7.5");
        // 7.5 s into the spread the radius is between 15.1 and 15.6, shrinking from 20.48 toward
        // 10.24. The zone sprite scales at 32 units per 20.48 of radius.
        Assert.InRange(RoyaleSpawn.fNowPoisonRadius, 15.1f, 15.6f);
        Assert.Equal(32f * RoyaleSpawn.fNowPoisonRadius / 20.48f, spawn.poisonAreaObj.transform.localScale.x, 3);

        // The player, outside with no food in reach, at 22 loses 2 a second (turn 1) until at 18
        // the zone kills it.
        Vector2 spot = -RoyaleSpawn.vTarPoisonCenter.normalized * 17f;
        Player.transform.position = spot;
        // Food and dead snakes' body parts within 3 units of the spot are moved to the target
        // centre, so the player cannot eat its way back up.
        foreach (GameObject f in GameObject.FindGameObjectsWithTag("food").Concat(GameObject.FindGameObjectsWithTag("body").Where(b => b.GetComponent<body>().isDie)))
            if (Vector2.Distance(f.transform.position, spot) < 3f) f.transform.position = RoyaleSpawn.vTarPoisonCenter;
        BodyManager body = Head(Player).GetComponent<BodyManager>();
        // Starting at 22 and losing 2 a second, the length is 20 after 1 s and 18 after 2 s, and
        // the player dies in the third second.
        body.bodyLen = 22;
        game.Execute("wait 1");
        Assert.Equal(20, body.bodyLen);
        Assert.Contains("pop-up: -2", game.Screen());
        game.Execute("wait 1");
        Assert.Equal(18, body.bodyLen);
        Assert.False(Head(Player).GetComponent<head>().iGameOver);
        game.Execute("wait 1");
        Assert.True(Head(Player).GetComponent<head>().iGameOver);
        Assert.Contains(Name(Player) + "  died in danger zone", game.Screen());
        // The number of snakes alive when the player dies becomes the rank shown on the game-over
        // screen 1.1 s later.
        int alive = FightManager._instance.allSortSnakeList.Count;
        game.Execute("wait 1.1");
        Assert.Equal("gameOver", Engine.SceneName);
        Assert.Equal(alive.ToString(), Fresh.Label(game, "royaleRankNumLabel"));
        Assert.Equal("don’t give up, keep on going.", Fresh.Label(game, "royaleTipsLabel"));
    }

    [Fact]
    public void TheLastSnakeAliveWinsAndAnEarlyDeathRanksLast()
    {
        // Dying in the first 15 s with a third of the snakes gone ranks last.
        Game game = Royale();
        // Ten enemies die and then the player, all inside 15 s. The rank shown is 30, not the 20
        // snakes left, under the early-death rule.
        foreach (GameObject e in Enemies().Take(10)) Head(e).GetComponent<head>().pveDie();
        Head(Player).GetComponent<head>().game_over();
        game.Execute("wait 1.1");
        Assert.Equal("30", Fresh.Label(game, "royaleRankNumLabel"));

        game.Execute("tap RestartButton");
        game.Execute("wait 1.5");
        Assert.Equal("fight", Engine.SceneName);
        // With every enemy dead the player is the last alive, but no win comes within the first 15
        // s. Moving fStartTime 16 s back crosses that limit.
        foreach (GameObject e in Enemies()) Head(e).GetComponent<head>().pveDie();
        game.Execute("wait 0.1");
        Assert.False(Head(Player).GetComponent<head>().iGameOver, "not in the first 15 s");
        SetPrivate(RoyaleSpawn._instance, "fStartTime", Time.time - 16f);
        game.Execute("wait 0.1");
        Assert.True(Head(Player).GetComponent<head>().iGameOver);
        Assert.Equal("WINNER WINNER, CHICKEN DINNER!", Fresh.Label(game, "winRoyaleLabel"));
        game.Execute("wait 1.1");
        Assert.Equal("gameOver", Engine.SceneName);
        Assert.Equal("1", Fresh.Label(game, "royaleRankNumLabel"));
        Assert.Equal("WINNER WINNER, CHICKEN DINNER!", Fresh.Label(game, "royaleTipsLabel"));
        Assert.Equal("+20", Fresh.Label(game, "royaleMoneyNumLabel")); // (29 + 2 - 1) / 3, doubled
        game.Execute("wait 0.1");
        // The chicken count was zeroed in Royale, so after a short wait this single win raises it
        // to 1.
        Assert.Equal(1, GameSaveData.maxPveRoyaleChicken); // the server counts the win
    }
}
