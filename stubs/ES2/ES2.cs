// Stand-in for Easy Save 2: values kept by key in one file in the game's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "ES2.json");

    static Dictionary<string, string> Read() =>
        File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

    public static void Save<T>(T value, string key)
    {
        var all = Read();
        // The value is kept as text, so unlike Easy Save 2, types such as Vector3 or lists don't
        // load back.
        all[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
    }

    public static T Load<T>(string key)
    {
        if (!Read().TryGetValue(key, out string v)) throw new KeyNotFoundException("ES2: no data saved under " + key);
        return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key) => Read().ContainsKey(key);
}
