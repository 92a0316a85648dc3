// The fight scene (classic, limit and, on the same scene, battle royale) and the game-over screen,
// with the prefabs their scripts clone: the default skin (headAll/head, headAll/name), body
// segments, food, the shield and the AI detectors. Art and sound are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Each call builds a fresh object that carries only the given name, so two calls with the same
    /// name give two distinct sprites or clips.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };
    /// <summary>
    /// Sprites are named by suffixing the index, e.g. Arts("midFood", 4) yields midFood0, midFood1,
    /// midFood2 and midFood3; a count of 0 gives an empty array.
    /// </summary>
    static Sprite[] Arts(string name, int count)
    {
        var a = new Sprite[count];
        for (int i = 0; i < count; i++) a[i] = Art(name + i);
        return a;
    }

    /// <summary>A trigger sphere, as all the fight's colliders are.</summary>
    static SphereCollider Sphere(GameObject go, float radius)
    {
        // As triggers these colliders raise Unity's trigger events on overlap instead of pushing
        // each other apart, so contact with food, walls and heads is left to the scripts.
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
        return c;
    }

    /// <summary>Food and body segments: a sprite, the pull-to-magnet script and a trigger.</summary>
    static GameObject FoodPrefab(string name) => Engine.Asset(() =>
    {
        // The "food" tag is what FightStatus counts, and fruit and tail drops share it; only the
        // prefab name (shuiGuoFood or midFood) tells them apart in the dump.
        var food = new GameObject(name) { tag = "food" };
        food.AddComponent<SpriteRenderer>();
        food.AddComponent<PullFood>();
        Sphere(food, 0.1f);
        return food;
    });

    static GameObject BodyPrefab() => Engine.Asset(() =>
    {
        // FightStatus finds segments by the "body" tag and reads their body script, so every
        // object with this tag must carry one. The sprite sits on the child bodybg, not on the
        // segment itself.
        var seg = new GameObject("body") { tag = "body" };
        seg.AddComponent<body>();
        seg.AddComponent<PullFood>();
        Sphere(seg, 0.3f);
        Add<SpriteRenderer>("bodybg", seg.transform).sprite = Art("body");
        return seg;
    });

    /// <summary>The default skin: headAll (the AI's near trigger) with head (the player's snake
    /// head; EnemySpawn retags it "enemy") and name.</summary>
    static GameObject SkinPrefab(GameObject bodyPrefab) => Engine.Asset(() =>
    {
        // FightStatus looks up the children "head" and "name" by these exact names under the
        // player's headAll, so renaming them breaks the screen dump. The near trigger (0.8) is
        // much wider than the head's own (0.15).
        var skin = new GameObject("defaultSkin");
        GameObject headAll = Obj("headAll", skin.transform);
        Sphere(headAll, 0.8f);
        GameObject h = Obj("head", headAll.transform);
        h.tag = "Player";
        AudioSource source = h.AddComponent<AudioSource>();
        head script = h.AddComponent<head>();
        // The chained assignment makes the source's starting clip and enemyDieMusic the same clip
        // object.
        script.enemyDieMusic = source.clip = Sound("enemyDieMusic");
        script.endMusic = Sound("endMusic");
        script.source = source;
        // The segment prefab passed in here is the one Fight also builds first, so the skin's
        // heads grow the same segments.
        h.AddComponent<BodyManager>().defaultBodyPrefab = bodyPrefab;
        h.AddComponent<SpriteRenderer>().sprite = Art("head");
        Sphere(h, 0.15f);
        GameObject name = Obj("name", headAll.transform);
        // The name label sits 0.4 above headAll's origin, in headAll's local space.
        name.transform.localPosition = new Vector3(0f, 0.4f, 0f);
        name.AddComponent<TextMesh>();
        name.AddComponent<HeadName>();
        return skin;
    });

    /// <summary>
    /// Each call makes a separate detector prefab holding one script of type T; Fight uses radii 2,
    /// 1.2 and 2.5 for its three AI detectors.
    /// </summary>
    static GameObject Detector<T>(string name, float radius) where T : MonoBehaviour => Engine.Asset(() =>
    {
        var go = new GameObject(name);
        go.AddComponent<T>();
        Sphere(go, radius);
        return go;
    });

    static void Fight()
    {
        Obj("GameConfig").AddComponent<GameConfig>();
        Obj("AllBodyManager").AddComponent<AllBodyManager>();
        Obj("AdmobDlg").AddComponent<AdmobDlg>();
        Obj("ScreenManager").AddComponent<ScreenManager>();

        // The world: the classic map's walls, the royale map (Royale.cs fills it), the magnet that
        // each head clones (kept off the map), the spawners and the camera.
        GameObject classic = Obj("classicScene");
        // A wall 1 thick centred half a unit outside a bound has its inner face exactly on that
        // bound; e.g. RockRight at maxX + 0.5 spans maxX to maxX + 1. The side walls are 2 * maxY
        // + 2 tall around y = 0, one unit past maxY each way.
        Rock("RockRight", classic, new Vector3(GameConfig.maxX + 0.5f, 0f, 0f), new Vector3(1f, 2 * GameConfig.maxY + 2f, 1f));
        Rock("RockLeft", classic, new Vector3(GameConfig.minX - 0.5f, 0f, 0f), new Vector3(1f, 2 * GameConfig.maxY + 2f, 1f));
        Rock("RockUp", classic, new Vector3(0f, GameConfig.maxY + 0.5f, 0f), new Vector3(2 * GameConfig.maxX + 2f, 1f, 1f));
        Rock("RockDown", classic, new Vector3(0f, GameConfig.minY - 0.5f, 0f), new Vector3(2 * GameConfig.maxX + 2f, 1f, 1f));
        GameObject royaleScene = Obj("royaleScene");
        RoyaleSpawn royale = Obj("RoyaleSpawn").AddComponent<RoyaleSpawn>();
        royale.poisonAreaObj = Obj("poisonArea", royaleScene.transform);
        GameObject pull = Obj("pullFoodObj");
        pull.tag = "pullfood";
        pull.transform.position = new Vector3(1000f, 1000f, 0f);
        // This trigger's radius is the pull distance from GameConfig, and it carries the
        // "pullfood" tag.
        Sphere(pull, GameConfig.pullFoodDistance);

        // One skin prefab serves both CreateHeadMgr and EnemySpawn, so the player and the enemies
        // are cloned from the same object tree.
        GameObject bodyPrefab = BodyPrefab();
        GameObject skin = SkinPrefab(bodyPrefab);
        GameObject cameraObj = Obj("Main Camera");
        cameraObj.tag = "MainCamera";
        // The camera sits at z = -10, in front of the z = 0 plane on which the walls and the
        // magnet are placed.
        cameraObj.transform.position = new Vector3(0f, 0f, -10f);
        cameraObj.AddComponent<tk2dCamera>();
        CreateHeadMgr create = Obj("CreateHeadMgr").AddComponent<CreateHeadMgr>();
        create.defaultSkinPrefab = skin;
        create.cameraObject = cameraObj;
        cameraObj.AddComponent<CameraFollow>(); // starts after CreateHeadMgr has given it the player
        EnemySpawn enemies = Obj("EnemySpawn").AddComponent<EnemySpawn>();
        enemies.defaultSkinPrefab = skin;
        enemies.commonEnemyAIRemoteDetectPrefab = Detector<CommonEnemyAIRemoteDetect>("commonEnemyAIRemoteDetect", 2f);
        enemies.bigCircleDetectPrefab = Detector<BigCircleDetect>("bigCircleDetect", 1.2f);
        enemies.remoteDetectItemPrefab = Detector<EnemyAIRemoteDetect>("remoteDetectItem", 2.5f);
        // Fruit and tail food get separate prefabs, while the three sprite sets hold 8, 4 and 4
        // looks.
        FoodSpawn food = Obj("FoodSpawn").AddComponent<FoodSpawn>();
        food.shuiguoFoodPrefab = FoodPrefab("shuiGuoFood");
        food.midFoodPrefab = FoodPrefab("midFood");
        food.arrShuiGuoFood = Arts("shuiGuoFood", 8);
        food.arrMidFood = Arts("midFood", 4);
        food.arrLingShiFood = Arts("lingShiFood", 4);

        // The HUD.
        Transform ui = Obj("UI Root").transform;
        FightManager fm = Obj("FightManager", ui).AddComponent<FightManager>();
        fm.gameObject.AddComponent<AudioSource>();
        fm.lengthLabel = Label("lengthLabel", ui);
        fm.killLabel = Label("killLabel", ui);
        fm.collectGoldNumLabel = Label("collectGoldNumLabel", ui, "0");
        fm.jinBiSprite = Add<UISprite>("jinBiSprite", ui);
        fm.jinBiSprite.gameObject.AddComponent<TweenPosition>();
        fm.jinBiSprite.gameObject.AddComponent<TweenScale>();
        // The time label starts at "05:00" and the gold count at "0"; the other HUD labels start
        // empty, and the dump skips empty labels.
        fm.timeLabel = Label("timeLabel", ui, "05:00");
        Transform board = Obj("rankList", ui).transform;
        // Ten leaderboard rows, named rank1 to rank10; each row's number label starts with its
        // rank (numList[0] shows "1"), while its name and length labels start empty.
        fm.nameList = new UILabel[10];
        fm.numList = new UILabel[10];
        fm.lengthList = new UILabel[10];
        for (int i = 0; i < 10; i++)
        {
            fm.numList[i] = Label("rank" + (i + 1), board, (i + 1).ToString());
            fm.nameList[i] = Label("rank" + (i + 1) + "Name", board);
            fm.lengthList[i] = Label("rank" + (i + 1) + "Length", board);
        }
        fm.showSoundMsgPanel = Obj("showSoundMsgPanel", ui);
        fm.winNameLabel = Label("winNameLabel", fm.showSoundMsgPanel.transform);
        fm.msgLabel = Label("msgLabel", fm.showSoundMsgPanel.transform);
        fm.loseNameLabel = Label("loseNameLabel", fm.showSoundMsgPanel.transform);
        fm.simpleTextLabel = Label("simpleTextLabel", ui);
        fm.restartByAdmobVideoPanel = Obj("restartByAdmobVideoPanel", ui);
        fm.reliveCountdownLabel = Label("reliveCountdownLabel", fm.restartByAdmobVideoPanel.transform);
        fm.reliveLengthNumLabel = Label("reliveLengthNumLabel", fm.restartByAdmobVideoPanel.transform);
        fm.protectBgObj = Engine.Asset(() => { var g = new GameObject("protectBg"); g.AddComponent<SpriteRenderer>().sprite = Art("protectBg"); return g; });
        fm.classicSceneObj = classic;
        fm.royaleSceneObj = royaleScene;
        fm.royaleSpawnObj = royale.gameObject;
        // Each sound is set by reflection on a public field named after it plus "AC" (e.g.
        // firstBloodAC). If FightManager has no such field, GetField returns null and SetValue
        // throws, stopping the scene build.
        foreach (string f in new[] { "firstBlood", "doubleKill", "tripleKill", "quatreKill", "pentaKill", "killingSpree", "dominating", "rampage", "unstoppable", "godLike", "legendary", "royaleBoom" })
            typeof(FightManager).GetField(f + "AC").SetValue(fm, Sound(f + "AC"));

        // Battle royale's part of the HUD, shown only in royale (Royale.cs adds the rest).
        GameObject royaleHud = Obj("royaleHud", ui);
        fm.arrRoyaleShowObj.Add(royaleHud);
        royale.runPoisionCircleSprite = Obj("runPoisionCircleSprite", royaleHud.transform);
        royale.targetPoisionCircleSprite = Obj("targetPoisionCircleSprite", royaleHud.transform);
        // Three bag slots, royaleItem0 to royaleItem2, are the sprites RoyaleStatus lists as the
        // item bar when active.
        for (int i = 0; i < 3; i++) fm.arrRoyaleItemBag.Add(Add<UISprite>("royaleItem" + i, royaleHud.transform).gameObject);
        fm.royaleItemNumLabel = Label("royaleItemNumLabel", royaleHud.transform);
        fm.royaleAliveNumLabel = Label("royaleAliveNumLabel", royaleHud.transform);
        fm.cdRateObj = Add<UISprite>("cdRate", royaleHud.transform).gameObject;
        fm.soundMsgForRoyalePanel = Obj("soundMsgForRoyalePanel", ui);
        fm.winNameForRoyaleLabel = Label("winNameForRoyaleLabel", fm.soundMsgForRoyalePanel.transform);
        fm.itemRoyaleSprite = Add<UISprite>("itemRoyaleSprite", fm.soundMsgForRoyalePanel.transform);
        fm.loseNameForRoyaleLabel = Label("loseNameForRoyaleLabel", fm.soundMsgForRoyalePanel.transform);
        fm.winRoyaleLabel = Label("winRoyaleLabel", ui);
        // Royale must run after the HUD fields are set: it adds a Localize to fm.winRoyaleLabel,
        // which is only assigned on the line before.
        Royale(royale, royaleScene, royaleHud, create, fm, ui);

        NewbeeControlFightScene hints = Obj("NewbeeControlFightScene", ui).AddComponent<NewbeeControlFightScene>();
        hints.UseItemShouShiObj = Obj("UseItemShouShi", ui);
        hints.SpeedUpShouShiObj = Obj("SpeedUpShouShi", ui);
        // The object's name and joystickName are both "joystick".
        Obj("joystick", ui).AddComponent<EasyJoystick>().joystickName = "joystick";
    }

    /// <summary>
    /// Walls carry the "rock" tag, the same tag Royale gives its stones.
    /// </summary>
    static void Rock(string name, GameObject parent, Vector3 position, Vector3 size)
    {
        GameObject rock = Obj(name, parent.transform);
        rock.tag = "rock";
        rock.transform.position = position;
        BoxCollider box = rock.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
    }

    /// <summary>
    /// The classic result panel goes in the hide list and the royale result in the show list, so
    /// the GameOver script can show one panel or the other by mode.
    /// </summary>
    static void GameOverScene()
    {
        Transform ui = Obj("UI Root").transform;
        GameOver over = Obj("GameOver", ui).AddComponent<GameOver>();
        GameObject classic = Obj("classicResult", ui);
        over.arrRoyaleHideObj.Add(classic);
        over.lengthLabel = Label("lengthLabel", classic.transform);
        over.maxLengthLabel = Label("maxLengthLabel", classic.transform);
        over.commMoneyNumLabel = Label("commMoneyNumLabel", classic.transform);
        over.newRecordObj = Obj("newRecord", classic.transform);
        GameObject royale = Obj("royaleResult", ui);
        over.arrRoyaleShowObj.Add(royale);
        over.royaleTipsLabel = Label("royaleTipsLabel", royale.transform);
        over.royaleRankNumLabel = Label("royaleRankNumLabel", royale.transform);
        over.royaleMoneyNumLabel = Label("royaleMoneyNumLabel", royale.transform);
        over.killLabel = Label("killLabel", ui);
        LoadingFightMgr loading = Obj("LoadingFightMgr", ui).AddComponent<LoadingFightMgr>();
        loading.loadingSprite = Obj("loadingSprite", ui);
        // The spinner starts hidden; Scenes.Status reports it only while loadingSprite is active.
        loading.loadingSprite.SetActive(false);
        Obj("ScreenManager").AddComponent<ScreenManager>();
    }

    /// <summary>The fight's state the screen dump adds: the player, the snakes, food, hints.</summary>
    static IEnumerable<string> FightStatus()
    {
        // Everything inside this block appears only in the fight scene; the new-record check below
        // runs in every scene, so on gameOver it is the only fight line that can appear.
        if (Engine.SceneName == "fight")
        {
            GameObject p = FightManager.playerHeadAll;
            if (p != null)
            {
                Vector3 pos = p.transform.position;
                Transform h = p.transform.Find("head");
                // This line and the next read components through the child names SkinPrefab sets,
                // "name" and "head".
                string name = p.transform.Find("name").GetComponent<HeadName>().cName;
                yield return string.Format(System.Globalization.CultureInfo.InvariantCulture, "player: {0} at ({1:0.00}, {2:0.00}), length {3}{4}{5}",
                    name, pos.x, pos.y, h.GetComponent<BodyManager>().bodyLen,
                    h.GetComponent<InputMgr>().isRun() ? ", sprinting" : "", h.GetComponent<head>().iGameOver ? ", game over" : "");
            }
            if (FightManager._instance != null) yield return "snakes: " + FightManager._instance.allSortSnakeList.Count;
            GameObject[] food = GameObject.FindGameObjectsWithTag("food");
            // Segments still tagged "body" whose body script has isDie set count as dead snakes'
            // bodies.
            int dead = System.Array.FindAll(GameObject.FindGameObjectsWithTag("body"), b => b.GetComponent<body>().isDie).Length;
            // Tail drops are told from fruit by name only: any food whose name starts with
            // "midFood", clones included, counts as dropped from tails.
            yield return "food: " + food.Length + " (dropped from tails: " + System.Array.FindAll(food, f => f.name.StartsWith("midFood")).Length + "), dead snakes' bodies: " + dead;
            if (NewbeeControlFightScene._instance != null)
                foreach (GameObject hint in new[] { NewbeeControlFightScene._instance.UseItemShouShiObj, NewbeeControlFightScene._instance.SpeedUpShouShiObj })
                    if (hint != null && hint.activeInHierarchy) yield return "hint shown: " + hint.name;
            // RoyaleStatus returns nothing unless the mode is royale and RoyaleSpawn exists.
            foreach (string line in RoyaleStatus()) yield return line;
        }
        GameOver over = Object.FindObjectOfType<GameOver>();
        if (over != null && over.newRecordObj != null && over.newRecordObj.activeInHierarchy) yield return "new record";
    }
}
