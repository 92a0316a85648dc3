// The battle royale's part of the fight scene: the map's edge and the danger zone, the minimap
// circles, the grass, stone and item prefabs RoyaleSpawn places, the pop-up HUD for the zone's
// drain and the win label; and the royale lines of the screen dump. Art is blank placeholders.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] ItemTags = { "fire", "bomb", "telescope", "bat" };

    static GameObject Sprite(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        return go;
    }

    static GameObject SpritePrefab(string name) => Engine.Asset(() => Sprite(name, null));

    /// <summary>A pickup: its tag, a trigger, PullFood (the magnet and the pickup read it) and its
    /// script, whose GameObject fields are its sprite children or, for the explosions and the bat's
    /// range circle, prefabs.</summary>
    static GameObject ItemPrefab<T>(string tag) where T : MonoBehaviour => Engine.Asset(() =>
    {
        GameObject item = Sprite(tag, null);
        item.tag = tag;
        item.AddComponent<PullFood>();
        Sphere(item, 0.3f);
        T script = item.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, f.Name.EndsWith("ExplodePS") || f.Name == "checkBatAttackCircle" ? SpritePrefab(f.Name) : Sprite(f.Name, item.transform));
        return item;
    });

    static GameObject TerrainPrefab(string name, string tag, float radius) => Engine.Asset(() =>
    {
        GameObject go = Sprite(name, null);
        go.tag = tag;
        Sphere(go, radius);
        return go;
    });

    static void Royale(RoyaleSpawn royale, GameObject royaleScene, GameObject royaleHud, CreateHeadMgr create, FightManager fm, Transform ui)
    {
        // The map's edge (a head leaving it dies) and the zone's art, scaled with its radius.
        GameObject edge = Obj("royaleEdge", royaleScene.transform);
        edge.tag = "royaleRock";
        Sphere(edge, RoyaleSpawn.fDefaultPoisonRadius);
        royale.poisonAreaObj.transform.localScale = new Vector3(32f, 32f, 32f);
        royale.poisonAreaObj.AddComponent<SpriteRenderer>().sprite = Art("poisonArea");
        royale.runPoisionCircleSprite.transform.localScale = royale.targetPoisionCircleSprite.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        royale.playerInMiniMapObj = Obj("playerInMiniMap", royaleHud.transform);

        royale.grasslandPrefab = TerrainPrefab("grassland", "grassland", 1.75f);
        royale.grasslandPrefab.AddComponent<Grassland>();
        royale.stonePrefab = TerrainPrefab("stone", "rock", 0.5f);
        royale.firePrefab = ItemPrefab<Fire>("fire");
        royale.bombPrefab = ItemPrefab<Bomb>("bomb");
        royale.telescopePrefab = ItemPrefab<Telescope>("telescope");
        royale.batPrefab = ItemPrefab<Bat>("bat");

        // The zone's drain pops up over the player's head through the HUD root.
        Obj("HUDRoot", ui).AddComponent<HUDRoot>();
        create.poisonSubHpHudTextPrefab = Engine.Asset(() =>
        {
            var hud = new GameObject("poisonSubHpHudText");
            hud.AddComponent<UseHUD>().m_hudTextPrefab = Engine.Asset(() => { var t = new GameObject("HUDText"); t.AddComponent<HUDText>(); return t; });
            return hud;
        });
        fm.winRoyaleLabel.gameObject.AddComponent<I2.Loc.Localize>().Term = "WINNER WINNER, CHICKEN DINNER!";
    }

    /// <summary>The royale lines of the fight status: zone, terrain, items, bag, item bar, zoom.</summary>
    static IEnumerable<string> RoyaleStatus()
    {
        if (FightManager.mode != GameConfig.pveRoyaleMode || RoyaleSpawn._instance == null) yield break;
        CultureInfo c = CultureInfo.InvariantCulture;
        yield return string.Format(c, "zone: turn {0}, radius {1:0.00} at ({2:0.00}, {3:0.00}), next radius {4:0.00} at ({5:0.00}, {6:0.00})",
            RoyaleSpawn.iPoisonTurn, RoyaleSpawn.fNowPoisonRadius, RoyaleSpawn.vNowPoisonCenter.x, RoyaleSpawn.vNowPoisonCenter.y,
            RoyaleSpawn.fTarPoisonRadius, RoyaleSpawn.vTarPoisonCenter.x, RoyaleSpawn.vTarPoisonCenter.y);
        GameObject[] grass = GameObject.FindGameObjectsWithTag("grassland");
        yield return "grass: " + grass.Length + " (see-through " + grass.Count(g => g.GetComponent<SpriteRenderer>().color.a < 1f) + "), stones: " + GameObject.FindGameObjectsWithTag("rock").Length;
        GameObject[] items = ItemTags.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();
        GameObject p = FightManager.playerHeadAll;
        GameObject near = p == null ? null : items.OrderBy(i => Vector2.Distance(i.transform.position, p.transform.position)).FirstOrDefault();
        yield return "items on the map: " + string.Join(", ", ItemTags.Select(t => t + " " + items.Count(i => i.tag == t)))
            + (near == null ? "" : string.Format(c, "; nearest: {0} at ({1:0.00}, {2:0.00})", near.tag, near.transform.position.x, near.transform.position.y));
        foreach (GameObject used in GameObject.FindGameObjectsWithTag("usedItem"))
        {
            Bat bat = used.GetComponent<Bat>();
            GameObject target = bat == null ? null : bat.getTargetHeadAll();
            yield return string.Format(c, "in use: {0} at ({1:0.00}, {2:0.00}){3}", used.name.Replace("(Clone)", ""), used.transform.position.x, used.transform.position.y,
                target == null ? "" : " homing on " + target.transform.Find("name").GetComponent<HeadName>().cName);
        }
        Bag bag = p == null ? null : p.transform.Find("head").GetComponent<Bag>();
        Transform circle = p == null ? null : p.transform.Find("checkBatAttackCircle");
        if (bag != null) yield return "bag: " + bag.getItemCnt() + (bag.getItemCnt() > 0 ? " (" + string.Join(", ", bag.arrItem.Select(i => i.tag)) + ")" : "")
            + (circle != null && circle.gameObject.activeSelf ? ", bat range shown" : "");
        FightManager fm = FightManager._instance;
        if (fm != null)
            yield return string.Format(c, "item bar: {0}, cooldown {1:0.00}", string.Join(" ", fm.arrRoyaleItemBag.Where(i => i.activeSelf).Select(i => i.GetComponent<UISprite>().spriteName).DefaultIfEmpty("empty")),
                fm.cdRateObj.GetComponent<UISprite>().fillAmount);
        if (CameraFollow._instance != null)
            yield return string.Format(c, "camera zoom: {0:0.00}", CameraFollow._instance.GetComponent<tk2dCamera>().ZoomFactor);
    }
}
