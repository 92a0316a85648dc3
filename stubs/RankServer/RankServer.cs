// Plain stand-in of the game's HTTP ranking server, which JsonNetwork posts to at http://127.0.0.1:80/:
// each request is a JSON object with "func" and "id"; the reply is a JSON object with "func" = "ret_<func>"
// holding only ints, strings and objects (all JsonNetwork can read). Users and their values are kept in a
// JSON file in the game's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

public static class RankServer
{
    public const string Prefix = "http://127.0.0.1:80/";
    /// <summary>The file the server keeps its users in.</summary>
    public static string DataFile => Path.Combine(Application.persistentDataPath, "rank_server.json");
    const int boardSize = 100;
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
    static readonly object gate = new object();
    static HttpListener listener;
    static Data data;

    class Data { public int lastId; public Dictionary<int, User> users = new Dictionary<int, User>(); }
    class User { public int id; public string name = ""; public Dictionary<string, int> values = new Dictionary<string, int>(); }

    /// <summary>Starts listening; false (logged) when the address can't be bound, and the game goes on without it.</summary>
    public static bool Start()
    {
        lock (gate)
        {
            if (listener != null) return true;
            data = File.Exists(DataFile) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(DataFile), json) : new Data();
            var l = new HttpListener();
            l.Prefixes.Add(Prefix);
            try { l.Start(); }
            catch (Exception e) { Debug.Log("RankServer: can't listen on " + Prefix + ": " + e.Message); return false; }
            listener = l;
        }
        Task.Run(Serve);
        return true;
    }

    public static void Stop()
    {
        lock (gate) { listener?.Close(); listener = null; }
    }

    static async Task Serve()
    {
        HttpListener l = listener;
        while (l.IsListening)
        {
            HttpListenerContext c;
            try { c = await l.GetContextAsync(); }
            catch (Exception) { return; } // closed
            int status = 200;
            Dictionary<string, object> reply;
            try
            {
                string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                using JsonDocument doc = JsonDocument.Parse(body);
                lock (gate) reply = Answer(doc.RootElement);
            }
            catch (Exception e)
            {
                status = 400;
                reply = new Dictionary<string, object> { { "func", "error" }, { "error", e.Message } };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
            c.Response.StatusCode = status;
            c.Response.ContentType = "application/json";
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }
    }

    static Dictionary<string, object> Answer(JsonElement req)
    {
        string func = req.GetProperty("func").GetString();
        int id = req.TryGetProperty("id", out JsonElement i) ? i.GetInt32() : 0;
        Debug.Log("RankServer: " + func + " " + req.GetRawText());
        var reply = new Dictionary<string, object> { { "func", "ret_" + func } };
        data.users.TryGetValue(id, out User user);
        switch (func)
        {
            case "regist_id": // an id not known yet gets a new one: lastId
                if (user == null) data.users[id = ++data.lastId] = user = new User { id = id };
                Update(user, req);
                reply["lastId"] = id;
                break;
            case "update_user_name":
            case "update_user_data":
                if (user == null) { reply["error"] = "unknown id " + id; break; }
                Update(user, req);
                break;
            case "get_my_rank_data": // the user's place on each board: 1 + the users with a higher value
                var places = new Dictionary<string, object>();
                if (user != null)
                    foreach (var kv in user.values)
                        places[kv.Key] = 1 + data.users.Values.Count(u => u.values.TryGetValue(kv.Key, out int v) && v > kv.Value);
                reply["myRankData"] = places;
                break;
            case "get_rank_data": // the board: "1", "2", ... -> the user's id and value, highest first
                string key = req.GetProperty("key").GetString();
                reply["key"] = key;
                reply["rankData"] = data.users.Values.Where(u => u.values.ContainsKey(key))
                    .OrderByDescending(u => u.values[key]).ThenBy(u => u.id).Take(boardSize)
                    .Select((u, n) => (n, u)).ToDictionary(p => (p.n + 1).ToString(),
                        p => (object)new Dictionary<string, object> { { "id", p.u.id }, { "value", p.u.values[key] } });
                break;
            case "get_name_data": // every user's name by id
                reply["nameData"] = data.users.Values.ToDictionary(u => u.id.ToString(), u => (object)u.name);
                break;
            default:
                throw new ArgumentException("unknown func " + func);
        }
        return reply;
    }

    // The name and the int fields sent beside func and id become the user's.
    static void Update(User user, JsonElement req)
    {
        foreach (JsonProperty p in req.EnumerateObject())
        {
            if (p.Name == "name") user.name = p.Value.GetString();
            else if (p.Name != "func" && p.Name != "id" && p.Value.ValueKind == JsonValueKind.Number) user.values[p.Name] = p.Value.GetInt32();
        }
        File.WriteAllText(DataFile, JsonSerializer.Serialize(data, json));
    }
}
