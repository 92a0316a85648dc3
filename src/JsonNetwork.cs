/*
 * Talks to a game server with JSON over HTTP. Each request method fills a dictionary whose "func"
 * entry names the server operation, usually adds the player id from GameSaveData, and starts the
 * WWWPost coroutine. WWWPost posts the serialized dictionary and converts the reply to plain
 * dictionaries. It then hands the reply to process_ret_data, which dispatches on the reply's
 * "func" value and writes results into GameSaveData, saving after each update.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Reflection;
using UnityEngine;

using System.Net.Mime;
using LitJson;

public class JsonNetwork : MonoBehaviour
{
	public static JsonNetwork _instance;
	
    private static string URL = "127.0.0.1";
    private static int port = 80;    
	
	void Start() 
	{
		
	}
	
	void Update()
	{
		
	}

    public static JsonNetwork get_instance()
    {
        return _instance;
    }
	
	/// <summary>
	/// Static, so only the first JsonNetwork to run Awake claims _instance. Later copies are never
	/// assigned to it.
	/// </summary>
	static bool bInit = false;

    void Awake()
    {
        if (!bInit)
        {
            bInit = true;
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }
	
	/// <summary>
	/// Sends the name and the four best scores. The server's "ret_regist_id" reply carries
	/// "lastId", which set_regist_id stores as the new id.
	/// </summary>
	public void regist_id()
    {
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["func"] = "regist_id";		
		dictionary["id"] = GameSaveData.id;		
		dictionary["name"] = GameSaveData.cPlayerName;
		
		dictionary["limitKill"] = GameSaveData.maxLimitKill;
		dictionary["limitLength"] = GameSaveData.maxLimitLength;
		dictionary["classicKill"] = GameSaveData.maxClassicKill;
		dictionary["classicLength"] = GameSaveData.maxClassicLength;
		
		StartCoroutine(WWWPost(dictionary));
    }
	
	public void update_user_name()
    {
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["func"] = "update_user_name";		
		dictionary["id"] = GameSaveData.id;		
		dictionary["name"] = GameSaveData.cPlayerName;		
		
		StartCoroutine(WWWPost(dictionary));
    }
	
	/// <summary>
	/// A cKey of "func", "id" or "name" would replace the value set just above.
	/// </summary>
	public void update_user_data(string cKey, int iValue)
    {
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["func"] = "update_user_data";		
		dictionary["id"] = GameSaveData.id;		
		dictionary["name"] = GameSaveData.cPlayerName;
		
		dictionary[cKey] = iValue;
		
		StartCoroutine(WWWPost(dictionary));
    }
	
	public void get_my_rank_data()
    {
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["func"] = "get_my_rank_data";		
		dictionary["id"] = GameSaveData.id;
		
		StartCoroutine(WWWPost(dictionary));
    }
	
	void get_classic_length_rank_data()
	{
		get_rank_data("classicLength");
	}
	
	void get_limit_length_rank_data()
	{
		get_rank_data("limitLength");
	}
	
	void get_classic_kill_rank_data()
	{
		get_rank_data("classicKill");
	}
	
	void get_limit_kill_rank_data()
	{
		get_rank_data("limitKill");
	}
	
	/// <summary>
	/// Fetches the player's own ranks now, then each leaderboard 5 seconds apart. Invoke finds its
	/// targets by name string, so renaming those private methods breaks the calls without a compile
	/// error.
	/// </summary>
	public void get_all_rank_data()
	{
		get_my_rank_data();
		Invoke("get_classic_length_rank_data", 5);
		Invoke("get_classic_kill_rank_data", 10);
		Invoke("get_limit_length_rank_data", 15);
		Invoke("get_limit_kill_rank_data", 20);
	}
	
	public void get_rank_data(string cKey)
    {
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["func"] = "get_rank_data";		
		dictionary["key"] = cKey;
		dictionary["id"] = GameSaveData.id;
		
		StartCoroutine(WWWPost(dictionary));
    }
	
	public void get_name_data()
    {
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["func"] = "get_name_data";		
		dictionary["id"] = GameSaveData.id;
		
		StartCoroutine(WWWPost(dictionary));
    }
	
	/// <summary>
	/// Posting a byte body makes WWW send a POST to the root path of URL:port. The loop yields once
	/// per frame until the transfer finishes. On an error it logs and ends without dispatching.
	/// Otherwise the reply should be a JSON object, since process_ret_data casts the converted
	/// result to a dictionary.
	/// </summary>
	public IEnumerator WWWPost(Dictionary<string, object> dicData)
    {
		string str = LitJson.JsonMapper.ToJson(dicData);
		
		string url = "http://" + URL + ":" + port.ToString() + "/";
		
		WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(str));
		
		while (!www.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		
		if (www.error != null)
		{
			Debug.Log(www.error);
			yield break;
		}
		
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
		
		var convData = convertJsonDataToDic(jd);
		
		process_ret_data(convData);
    }
	
	/// <summary>
	/// Top-level ints and strings are returned directly. Anything else is walked key by key,
	/// recursing into values that hold an int, string or object. Arrays, floats, booleans and the
	/// like are logged and dropped, so {"a":1,"b":[2]} becomes a dictionary holding only "a" = 1.
	/// </summary>
	public object convertJsonDataToDic(LitJson.JsonData jd)
	{
		if (jd.IsInt)
		{
			return int.Parse(jd.ToString());
		}
		else if (jd.IsString)
		{
			return jd.ToString();
		}
		
		Dictionary<string, object> dict = new Dictionary<string, object>();
		
		var it = jd as System.Collections.IDictionary;
		foreach(string key in it.Keys)
		{
			if (it[key] is int)
			{
				dict[key] = it[key];
			}
			else if (it[key] is string)
			{
				dict[key] = it[key];
			}
			else if (it[key] is LitJson.JsonData value && (value.IsInt || value.IsString || value.IsObject))
			{
				dict[key] = convertJsonDataToDic(it[key] as JsonData);
			}
			else
			{
				Debug.Log("data error key: " + key + " value: " + it[key]);
			}
		}
		
		return dict;
	}
	
	/// <summary>
	/// Replies without "func", with an unknown name, or missing their payload key are ignored.
	/// </summary>
	public void process_ret_data(object convData)
	{
		string cRet = string.Empty;
		var dict_data = convData as Dictionary<string, object>;
		if (!dict_data.ContainsKey("func"))
		{
			return;
		}
		cRet = (string)dict_data["func"];
		
		if (cRet == "ret_regist_id")
		{
			if (dict_data.ContainsKey("lastId"))
			{
				// lastId was converted to a boxed int, so this unboxing cast works only when the
				// server sends it as a JSON integer.
				set_regist_id((int)dict_data["lastId"]);
			}
		}
		else if (cRet == "ret_get_rank_data")
		{
			if (dict_data.ContainsKey("key") && dict_data.ContainsKey("rankData"))
			{
				string cKey = dict_data["key"].ToString();
				// Nested objects were converted to Dictionary<string, object>, which this
				// non-generic IDictionary view accepts.
				var rankData = dict_data["rankData"] as System.Collections.IDictionary;
				set_rank_data(cKey, rankData);
			}
		}
		else if (cRet == "ret_get_name_data")
		{
			if (dict_data.ContainsKey("nameData"))
			{
				var nameData = dict_data["nameData"];
				var dict = nameData as System.Collections.IDictionary;
				
				add_name_data(dict);
			}
		}
		else if (cRet == "ret_get_my_rank_data")
		{
			if (dict_data.ContainsKey("myRankData"))
			{
				var myRankData = dict_data["myRankData"];
				var dictMyRank = myRankData as System.Collections.IDictionary;
				
				add_my_rank_data(dictMyRank);
			}
		}
	}
	
	/// <summary>
	/// Parses each value through ToString, so converted ints round-trip. Unknown keys are skipped,
	/// and Save runs even when nothing matched.
	/// </summary>
	void add_my_rank_data(System.Collections.IDictionary dictMyRank)
	{
		foreach(string key in dictMyRank.Keys)
		{
			if (key == "classicKill")
			{
				GameSaveData.classicKillRank = int.Parse(dictMyRank[key].ToString());
			}
			if (key == "limitKill")
			{
				GameSaveData.limitKillRank = int.Parse(dictMyRank[key].ToString());
			}
			if (key == "classicLength")
			{
				GameSaveData.classicLengthRank = int.Parse(dictMyRank[key].ToString());
			}
			if (key == "limitLength")
			{
				GameSaveData.limitLengthRank = int.Parse(dictMyRank[key].ToString());
			}
		}
		GameSaveData.Save();
	}
	
	void set_regist_id(int id)
	{
		GameSaveData.id = id;
		GameSaveData.Save();
	}
	
	void set_rank_data(string key, System.Collections.IDictionary rankData)
	{
		GameSaveData.Save();
	}
	
	/// <summary>
	/// Numeric ids arrive as JSON object keys, so {"7":"abc"} stores dicNameData[7] = "abc". A
	/// non-numeric key throws FormatException before Save is reached.
	/// </summary>
	void add_name_data(System.Collections.IDictionary dict)
	{
		foreach(string key in dict.Keys)
		{
			GameSaveData.dicNameData[int.Parse(key)] = dict[key].ToString();
		}
		GameSaveData.Save();
	}
	
	/// <summary>
	/// Posts a fixed sample body to a local endpoint and logs the raw reply and its re-serialized
	/// JSON. Unlike WWWPost, it carries on after an error.
	/// </summary>
	public IEnumerator testWWWPost()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary["user"] = "TestUser";
		dictionary["passwd"] = "123456";
		dictionary["intdata"] = 222;
		
		string str = LitJson.JsonMapper.ToJson(dictionary);

		WWW www = new WWW("http://localhost:9999/", System.Text.Encoding.UTF8.GetBytes(str));
		
		while (!www.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		
		if (www.error != null)
		{
			Debug.LogError(www.error);
		}
		
		Debug.Log("before: " + www.text);
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
		Debug.Log("after: " + jd.ToJson());
		
    }
	
	/// <summary>
	/// Builds a name-to-value map by invoking the public getter of each public instance property on
	/// o. Properties without a public getter are skipped.
	/// </summary>
	public static Dictionary<string, object> ToMap(object o)
	{
		Dictionary<string, object> map = new Dictionary<string, object>();
        Type type = o.GetType();
 
        // 取属性值
        PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
        foreach (PropertyInfo p in properties)
        {
            MethodInfo m = p.GetGetMethod();
            if (m != null && m.IsPublic)
            {
                map.Add(p.Name, m.Invoke(o, new object[] { }));
            }
        }
		
		return map;
	}
}
