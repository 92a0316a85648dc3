/*
 * Holds the player's progress, identity and new-player flags as static fields shared by the whole
 * game, and persists part of them through ES2 under keys named after the fields. Awake loads the
 * saved values, then makes sure a unique id of more than one character exists, saving whenever it
 * has to make one. Start subscribes to enemy-name replies and asks for names while one or none are
 * cached; the handler merges the names without duplicates. Gold is read on each access from the
 * Lua userGameData table, and rank lists are kept per type key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameSaveData : MonoBehaviour {
	public static int maxClassicLength = 0;										//历史最大长度
	public static int maxLimitLength = 0;										//历史最大长度
	public static int classicLengthRank = 0;									//历史长度排名
	public static int limitLengthRank = 0;										//历史长度排名
	public static int classicKillRank = 0;										//历史击杀排名
	public static int limitKillRank = 0;										//历史击杀排名
	public static int maxClassicKill = 0;										//历史最大击杀
	public static int maxLimitKill = 0;											//历史最大击杀
	public static int maxPvpFreeKill = 0;										//一城吃到飽最大击杀
	public static int maxPvpFreeLength = 0;										//一城吃到飽最大长度
	public static int maxPveRoyaleChicken = 0;									//突围大逃杀最活下来次数
	public static int maxPveBlockScore = 0;										//阻断赛积分

	public static int id = 0; 
	public static int iTestIndex = 0;
	public static string cUniqId = string.Empty;
	public static string cPlayerName = "遊客";

	public static int bNewPveRoyaleFlag = 0;									//新手提示已看过
	public static int bNewClassicModeFlag = 0;
	public static int bNewPveBlockModeFlag = 0;
	public static int bNewSkyModeFlag = 0;
	public static int bNewColorModeFlag = 0;
	public static int bUseItemFlag = 0;											//使用道具按钮次数
	public static int bSpeedUpFlag = 0;
	/// <summary>
	/// Each mode's new-player score section is packed into this string.
	/// </summary>
	public static string cNewbeeData = "#######";								//每个模式一段分数

	// The gold is held by Lua userGameData, which the server's gold property keeps up to date.
	public static int goldMoney {
		get {
			// Lua's require loads the module only once, so repeated reads of this property reuse
			// the loaded userGameData.
			XLua.LuaEnv luaenv = LuaEnvMgr.get_instance();
			luaenv.DoString("require('userGameData')");
			return luaenv.Global.Get<Name.IuserGameData>("userGameData").getGoldMoney();
		}
	}

	public static Dictionary<string, List<Dictionary<string, string>>> dicRankData = new Dictionary<string, List<Dictionary<string, string>>>();
	public static Dictionary<int, string> dicNameData = new Dictionary<int, string>();
	public static List<string> arrEnemyNameData = new List<string>();

	// Use this for initialization
	void Start () {
		KBEngine.Event.registerOut("onReqEnemyName", this, "onReqEnemyName");

		checkReqEnemeyName();
	}

	public static void checkReqEnemeyName(){
		// Fires again only while one or no names are cached, so this can be called repeatedly
		// without re-requesting once the list has filled.
		if (GameSaveData.arrEnemyNameData.Count <= 1){
			KBEngine.Event.fireIn("reqEnemyName");
		}
	}

	public void onReqEnemyName(KBEngine.Entity entity, object nameData){
		// Expects the payload to be a List<object>; each element is stored through ToString().
		List<object> _nameDataList = (List<object>)nameData;

		if (entity.isPlayer()){
			// Contains is a linear search, so duplicates from repeated replies are skipped at a
			// cost that grows with the list.
			foreach(object d in _nameDataList){
				string _name = d.ToString();
				if (!GameSaveData.arrEnemyNameData.Contains(_name)){
					GameSaveData.arrEnemyNameData.Add(_name);
				}
			}
		}
	}

	void Awake(){
		// Once iTestIndex is positive, nothing here runs: no random default name, no Load and no
		// id check.
		if (GameSaveData.iTestIndex > 0){
			return;
		}
		GameSaveData.cPlayerName = GameConfig.getRandDefaultUserName();
		//读取已有的緩存
		GameSaveData.Load();

		// A stored id of one character or fewer counts as missing.
		if (GameSaveData.cUniqId.Length <= 1){
			GameSaveData.cUniqId = SystemInfo.deviceUniqueIdentifier;

			GameSaveData.Save();
		}
		// Reached with a short id only if the device identifier was also too short. The fallback
		// id is an R, twelve digits of local time to the second, and a number from 10000 to 99999,
		// since Unity's int Range excludes its upper bound.
		if (GameSaveData.cUniqId.Length <= 1){
			Debug.Log ("找不到客户端的唯一ID,只能随机一个了");
			GameSaveData.cUniqId = "R" + System.DateTime.Now.ToString ("yyMMddHHmmss") + System.Convert.ToString (UnityEngine.Random.Range (10000, 100000));

			GameSaveData.Save();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
		
	/// <summary>
	/// Writes every key that Load checks, so Load finds them all after any Save.
	/// </summary>
	public static void Save(){
		
		ES2.Save (cPlayerName, "cPlayerName");
		ES2.Save (cUniqId, "cUniqId");
		ES2.Save (iTestIndex, "iTestIndex");
		ES2.Save (bNewPveRoyaleFlag, "bNewPveRoyaleFlag");
		ES2.Save (bNewClassicModeFlag, "bNewClassicModeFlag");
		ES2.Save (bNewPveBlockModeFlag, "bNewPveBlockModeFlag");
		ES2.Save (bNewSkyModeFlag, "bNewSkyModeFlag");
		ES2.Save (bNewColorModeFlag, "bNewColorModeFlag");
		ES2.Save (bUseItemFlag, "bUseItemFlag");
		ES2.Save (bSpeedUpFlag, "bSpeedUpFlag");
		ES2.Save (cNewbeeData, "cNewbeeData");
	}

	public static void Load(){
		// Each missing key stops loading, so every later field keeps its current value. The flags
		// are read only when cNewbeeData exists.
		if (!ES2.Exists("iTestIndex")){
			return;
		}
		GameSaveData.iTestIndex = ES2.Load<int>("iTestIndex");
		
		if (!ES2.Exists("cPlayerName")){
			return;
		}
		GameSaveData.cPlayerName = ES2.Load<string>("cPlayerName");
		
		if (!ES2.Exists("cUniqId")){
			return;
		}
		GameSaveData.cUniqId = ES2.Load<string>("cUniqId");

		if (!ES2.Exists("cNewbeeData")){
			return;
		}
		GameSaveData.bNewPveRoyaleFlag = ES2.Load<int>("bNewPveRoyaleFlag");
		GameSaveData.bNewClassicModeFlag = ES2.Load<int>("bNewClassicModeFlag");
		GameSaveData.bNewPveBlockModeFlag = ES2.Load<int>("bNewPveBlockModeFlag");
		GameSaveData.bNewSkyModeFlag = ES2.Load<int>("bNewSkyModeFlag");
		GameSaveData.bNewColorModeFlag = ES2.Load<int>("bNewColorModeFlag");
		GameSaveData.bUseItemFlag = ES2.Load<int>("bUseItemFlag");
		GameSaveData.bSpeedUpFlag = ES2.Load<int>("bSpeedUpFlag");
		GameSaveData.cNewbeeData = ES2.Load<string>("cNewbeeData");
	}

	public static void add_rank_data(string cType, List<Dictionary<string, string>> arrRankInfo){
		// Replaces any list already stored for the same type.
		dicRankData[cType] = arrRankInfo;
	}

	void OnDestroy(){
		// Pairs with the registration in Start, so a destroyed instance gets no more name replies.
		KBEngine.Event.deregisterOut("onReqEnemyName", this, "onReqEnemyName");
	}
}
