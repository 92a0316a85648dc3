// Plain in-process stand-in of the game's KBEngine server (no network): accounts, avatars, chat, records and ranks, kept in a JSON file,
// and the free-for-all room.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace KBEngine
{
    public class Server
    {
        /// <summary>False makes the server unreachable: a login gets onConnectStatus(false) and nothing else.</summary>
        public static bool Online = true;
        /// <summary>The file the server keeps its data in.</summary>
        public static string DataFile => Path.Combine(Application.persistentDataPath, "kbengine_server.json");

        internal static readonly string[] errors = { "SUCCESS", "NAME_PASSWORD_WRONG", "ACCOUNT_NAME_INVALID", "ACCOUNT_EXISTS" };
        const UInt16 ERR_PASSWORD = 1, ERR_NAME = 2, ERR_EXISTS = 3;

        // The Avatar properties with a new avatar's values (bodyLen 18: the game's default body length).
        static readonly Dictionary<string, object> avatarDefaults = new Dictionary<string, object>
        {
            { "name", "" }, { "useSkin", "red" }, { "gold", 0 }, { "libao", 0 }, { "removead", 0 }, { "bodyLen", 18 }, { "modelID", 0 },
            { "maxClassicLength", 0 }, { "maxClassicKill", 0 }, { "maxLimitLength", 0 }, { "maxLimitKill", 0 },
            { "maxPvpFreeLength", 0 }, { "maxPvpFreeKill", 0 }, { "maxPveRoyaleChicken", 0 }, { "maxPveBlockScore", 0 },
            { "classicLengthRank", 0 }, { "classicKillRank", 0 }, { "limitLengthRank", 0 }, { "limitKillRank", 0 },
            { "directionX", 0f }, { "directionY", 0f }, { "speed", 0f }, { "sendTime", 0f }, { "kill", 0 },
        };
        // These change all the time in play: a change alone doesn't rewrite the file.
        static readonly HashSet<string> volatileProps = new HashSet<string> { "bodyLen", "directionX", "directionY", "speed", "sendTime", "kill" };
        // The free-for-all room: a snake enters with the game's start length (GameConfig.playerPveInitBodyLen)
        // at a random place within 4/5 of the map's half-size (GameConfig.maxX 10.24), as the game places its snakes.
        const int roomStartLen = 36;
        const float roomStartRange = 10.24f * 4f / 5f;
        const int chatKept = 100;
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        internal class Data
        {
            public ulong lastDbid;
            public Dictionary<string, AccountRec> accounts = new Dictionary<string, AccountRec>();
            public Dictionary<ulong, AvatarRec> avatars = new Dictionary<ulong, AvatarRec>();
            public List<string> chat = new List<string>();
            public Dictionary<string, List<RankRow>> ranks = new Dictionary<string, List<RankRow>>();
            public List<string> invalidClients = new List<string>();
        }
        internal class AccountRec { public string password; public List<ulong> avatars = new List<ulong>(); }
        internal class AvatarRec { public ulong dbid; public bool rated; public Dictionary<string, object> props = new Dictionary<string, object>(); }
        internal class RankRow { public ulong dbid; public string name; public int value; }
        class Ent { public int id; public string className; public string account; public AvatarRec av; public bool inRoom; public Vector3 position; }

        readonly KBEngineApp client;
        readonly Data data;
        readonly Dictionary<int, Ent> ents = new Dictionary<int, Ent>();
        readonly Dictionary<int, int[]> kills = new Dictionary<int, int[]>(); // entity id -> { kills, kills in a row }
        int lastEntityId;
        bool dirty;

        internal Server(KBEngineApp client)
        {
            this.client = client;
            data = File.Exists(DataFile) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(DataFile), json) : new Data();
            foreach (AvatarRec av in data.avatars.Values)
                av.props = avatarDefaults.ToDictionary(d => d.Key, d => av.props.TryGetValue(d.Key, out object v) ? fromJson(v, d.Value) : d.Value);
        }

        static object fromJson(object v, object def) => !(v is JsonElement e) ? v
            : def is string ? e.GetString() : Convert.ChangeType(e.GetRawText(), def.GetType(), CultureInfo.InvariantCulture);

        /// <summary>
        /// All data goes to one local JSON file, rewritten in full on each save, whereas a KBEngine
        /// server keeps its entities in its database.
        /// </summary>
        void save() { dirty = false; File.WriteAllText(DataFile, JsonSerializer.Serialize(data, json)); }

        // ---- the loginapp/baseapp part ----
        internal void login(string name, string password, byte[] datas, bool createOnly)
        {
            if (!Online) { fire("onConnectStatus", false); return; }
            fire("onConnectStatus", true);
            data.accounts.TryGetValue(name ?? "", out AccountRec acc);
            UInt16 err = string.IsNullOrEmpty(name) ? ERR_NAME : createOnly && acc != null ? ERR_EXISTS
                : !createOnly && acc != null && acc.password != password ? ERR_PASSWORD : (UInt16)0;
            if (err == 0 && acc == null) { data.accounts[name] = new AccountRec { password = password }; save(); }
            if (createOnly) { fire("onCreateAccountResult", err, new byte[0]); return; }
            if (err != 0) { fire("onLoginFailed", err); return; }
            disconnect(); // a new login ends this client's earlier session
            fire("onLoginBaseapp");
            ulong uuid = (ulong)System.Random.Shared.NextInt64(1, long.MaxValue);
            client.post(() => client.entity_uuid = uuid);
            create(new Ent { className = "Account", account = name }, new Dictionary<string, object>());
        }

        internal bool connected => ents.Count > 0;

        internal void disconnect()
        {
            foreach (int id in ents.Keys.ToList()) destroy(id);
            kills.Clear();
        }

        void fire(string eventname, params object[] args) => client.post(() => Event.fireOut(eventname, args));
        void callClient(Ent e, string method, params object[] args) => client.post(() => client.callMethod(e.id, method, args));
        void destroy(int id) { ents.Remove(id); client.post(() => client.destroyEntity(id)); }

        void create(Ent e, Dictionary<string, object> props)
        {
            e.id = ++lastEntityId;
            ents[e.id] = e;
            // Only this client's own entity is ever created, always as the player, so no other
            // avatars enter its view as they would on a KBEngine server.
            client.post(() => client.createEntity(e.id, e.className, props, true, e.av != null));
        }

        /// <summary>A base or cell method call from the client's entity eid.</summary>
        internal void call(int eid, bool cell, string method, object[] a)
        {
            if (!ents.TryGetValue(eid, out Ent e)) { Dbg.ERROR_MSG("Server: no entity " + eid); return; }
            try { dispatch(e, cell, method, a); }
            catch (Exception x) { Dbg.ERROR_MSG("Server: " + e.className + "." + method + ": " + x.Message); }
            if (dirty) save();
        }

        void dispatch(Ent e, bool cell, string method, object[] a)
        {
            AvatarRec av = e.av;
            switch ((e.className, cell, method))
            {
                case ("Account", false, "reqAvatarList"): callClient(e, "onReqAvatarList", avatarList(e.account)); break;
                case ("Account", false, "reqCreateAvatar"): createAvatar(e, (string)a[1]); break;
                case ("Account", false, "selectAvatarGame"): selectAvatar(e, Convert.ToUInt64(a[0])); break;

                case ("Avatar", true, "relive"): break; // the snake comes back on its client; nothing on this server follows a death
                case ("Avatar", true, "jump"): break; // onJump goes to the other clients that see this avatar; this stand-in serves one client
                case ("Avatar", true, "updateUserName"): set(av, "name", (string)a[0]); callClient(e, "onUpdateUserName", a[0]); break;
                case ("Avatar", true, "updatePlayerLen"): set(av, "bodyLen", Convert.ToInt32(a[0])); break;
                case ("Avatar", true, "updatePlayerExtInfo"):
                    string[] ext = { "directionX", "directionY", "speed", "sendTime" };
                    for (int i = 0; i < ext.Length; i++) set(av, ext[i], Convert.ToSingle(a[i]));
                    break;
                case ("Avatar", true, "addPlayerKill"): addKill(e, Convert.ToInt32(a[0]), Convert.ToInt32(a[1]), (string)a[2], (string)a[3]); break;
                case ("Avatar", true, "sendUserRecord"): keepBest(av, (string)a[0], Convert.ToInt32(a[1])); break;
                case ("Avatar", true, "addGoldMoney"):
                    if (int.TryParse((string)a[0], out int gold) && gold > 0) addGold(av, gold);
                    else Dbg.WARNING_MSG("Server: addGoldMoney(" + a[0] + ") refused");
                    break;
                case ("Avatar", true, "onFinishRewardedVideo"):
                    if ((string)a[0] == "jinbiType") addGold(av, 10); // "Add 10 gold"; "realiveType" is the client's relive
                    break;
                case ("Avatar", true, "rateInGooglePlay"): // "I give this game 5 stars in Google Play Store, And get 1000 Gold.": once an avatar
                    if (!av.rated) { av.rated = true; addGold(av, 1000); }
                    break;
                case ("Avatar", true, "reportInvalidClient"):
                    data.invalidClients.Add(av.dbid + " " + av.props["name"] + " " + a[0]);
                    dirty = true;
                    Dbg.WARNING_MSG("Server: invalid client reported by avatar " + av.dbid + ": " + a[0]);
                    break;

                case ("Avatar", false, "reqChatHistory"): callClient(e, "onReqChatHistory", data.chat.Cast<object>().ToList()); break;
                case ("Avatar", false, "sendChatMsg"):
                    data.chat.Add((string)a[0]);
                    if (data.chat.Count > chatKept) data.chat.RemoveAt(0);
                    dirty = true;
                    foreach (Ent o in ents.Values.Where(x => x.av != null)) callClient(o, "onSendChatMsg", a[0]);
                    break;
                case ("Avatar", false, "reqRankList"): callClient(e, "onReqRankList", a[0], rankList((string)a[0])); break;
                case ("Avatar", false, "reqEnemyName"):
                    callClient(e, "onReqEnemyName", data.avatars.Values.Where(x => x != av).Select(x => x.props["name"]).ToList());
                    break;
                case ("Avatar", false, "playerGameOver"): leaveRoom(e); break;
                case ("Avatar", false, "sendUserRecordToBase"): rank(av, (string)a[0], Convert.ToInt32(a[1]), (string)a[2]); break;
                case ("Avatar", false, "wantEnterPvpFreeRoom"): enterRoom(e); break;

                default: Dbg.ERROR_MSG("Server: " + e.className + " has no " + (cell ? "cell" : "base") + " method " + method); break;
            }
        }

        static Dictionary<string, object> brief(AvatarRec av) =>
            new Dictionary<string, object> { { "dbid", av.dbid }, { "name", av.props["name"] } };

        Dictionary<string, object> avatarList(string account) =>
            new Dictionary<string, object> { { "values", data.accounts[account].avatars.Select(d => (object)brief(data.avatars[d])).ToList() } };

        // retcode 0: created, 1: the name is taken, 3: the name is empty.
        void createAvatar(Ent e, string name)
        {
            byte ret = string.IsNullOrEmpty(name) ? (byte)3 : data.avatars.Values.Any(x => (string)x.props["name"] == name) ? (byte)1 : (byte)0;
            var info = new Dictionary<string, object> { { "dbid", (UInt64)0 }, { "name", name ?? "" } };
            if (ret == 0)
            {
                var av = new AvatarRec { dbid = ++data.lastDbid, props = new Dictionary<string, object>(avatarDefaults) };
                av.props["name"] = name;
                data.avatars[av.dbid] = av;
                data.accounts[e.account].avatars.Add(av.dbid);
                dirty = true;
                info = brief(av);
            }
            callClient(e, "onCreateAvatarResult", ret, info);
        }

        void selectAvatar(Ent e, ulong dbid)
        {
            if (!data.accounts[e.account].avatars.Contains(dbid)) { Dbg.ERROR_MSG("Server: account " + e.account + " has no avatar " + dbid); return; }
            destroy(e.id);
            AvatarRec av = data.avatars[dbid];
            create(new Ent { className = "Avatar", account = e.account, av = av }, new Dictionary<string, object>(av.props));
        }

        /// <summary>Changes a property; the client's entity of that avatar gets the new value.</summary>
        void set(AvatarRec av, string name, object v)
        {
            if (Equals(av.props[name], v)) return;
            av.props[name] = v;
            if (!volatileProps.Contains(name)) dirty = true;
            foreach (Ent o in ents.Values.Where(x => x.av == av)) { int id = o.id; client.post(() => client.updateProperty(id, name, v)); }
        }

        void addGold(AvatarRec av, int n) => set(av, "gold", (int)av.props["gold"] + n);

        // The avatar's best value of a record: key "classicKill" is kept in property maxClassicKill.
        void keepBest(AvatarRec av, string key, int value)
        {
            string prop = "max" + char.ToUpperInvariant(key[0]) + key.Substring(1);
            if (!avatarDefaults.ContainsKey(prop)) { Dbg.DEBUG_MSG("Server: no record property for " + key); return; }
            if (value > (int)av.props[prop]) set(av, prop, value);
        }

        // The base-side rank table of a record: best value per avatar, highest first; places go to the <key>Rank properties.
        void rank(AvatarRec av, string key, int value, string name)
        {
            if (!data.ranks.TryGetValue(key, out List<RankRow> rows)) rows = new List<RankRow>();
            RankRow row = rows.Find(r => r.dbid == av.dbid);
            if (row == null) rows.Add(row = new RankRow { dbid = av.dbid, value = value });
            row.name = name;
            row.value = Math.Max(row.value, value);
            data.ranks[key] = rows = rows.OrderByDescending(r => r.value).ToList();
            dirty = true;
            if (avatarDefaults.ContainsKey(key + "Rank"))
                for (int i = 0; i < rows.Count; i++)
                    if (data.avatars.TryGetValue(rows[i].dbid, out AvatarRec r)) set(r, key + "Rank", i + 1);
        }

        Dictionary<string, object> rankList(string key) => new Dictionary<string, object> { { "values",
            (data.ranks.TryGetValue(key, out List<RankRow> rows) ? rows : new List<RankRow>())
                .Select(r => (object)new Dictionary<string, object> { { "name", r.name }, { "value", r.value.ToString() } }).ToList() } };

        void addKill(Ent e, int winId, int count, string winName, string loseName)
        {
            if (!kills.TryGetValue(winId, out int[] w)) kills[winId] = w = new int[2];
            w[0] += count;
            w[1] += count;
            if (kills.TryGetValue(e.id, out int[] l)) l[1] = 0; // the reporter died: its run of kills ends
            if (ents.TryGetValue(winId, out Ent win) && win.av != null) set(win.av, "kill", w[0]);
            foreach (Ent o in ents.Values.Where(x => x.av != null)) callClient(o, "killSoundInfo", w[0], w[1], winName, loseName);
        }

        /// <summary>The player's position as its client sends it.</summary>
        internal void updatePosition(int eid, Vector3 position)
        {
            if (ents.TryGetValue(eid, out Ent e)) e.position = position;
        }

        // The avatar enters the free-for-all room: a start place and length, no kills yet; its client sees it enter the room's world.
        void enterRoom(Ent e)
        {
            e.inRoom = true;
            e.position = new Vector3(UnityEngine.Random.Range(-roomStartRange, roomStartRange), UnityEngine.Random.Range(-roomStartRange, roomStartRange), 0f);
            kills[e.id] = new int[2];
            set(e.av, "kill", 0);
            set(e.av, "bodyLen", roomStartLen);
            int id = e.id;
            Vector3 p = e.position;
            client.post(() => client.enterWorld(id, p));
            Dbg.DEBUG_MSG("Server: " + e.av.props["name"] + " enters the free-for-all room at " + place(e) + ", length " + roomStartLen);
        }

        void leaveRoom(Ent e)
        {
            if (!e.inRoom) return;
            e.inRoom = false;
            Dbg.DEBUG_MSG("Server: " + e.av.props["name"] + " leaves the free-for-all room at " + place(e) + ", length " + e.av.props["bodyLen"] + ", kills " + e.av.props["kill"]);
        }

        static string place(Ent e) => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", e.position.x, e.position.y);
    }
}
