/*
 * Logs the client into a KBEngine server on its own and copies what the server sends into the
 * local UI and GameSaveData. Start registers the event handlers and schedules a delayed login. A
 * repeating check restarts the login if the avatar has not entered the world within 60 seconds of
 * the last attempt. After onLoginSuccessfully, Update polls the Account entity's avatars and
 * selects the first usable one, while an empty avatar list triggers a single creation request.
 * Status text goes through info and err, and OnGUI shows it for five seconds. Player property
 * updates are stored in GameSaveData, and generic properties and other RPCs are passed to a Lua
 * script through the shared LuaEnv.
 */
namespace KBEngine
{
	using UnityEngine; 
	using System; 
	using System.Collections;
	using System.Collections.Generic;
	using KBEngine;
	using System.Text;
	using XLua;
	
	public class Login : MonoBehaviour 
	{ 
		/// <summary>
		/// These are the loginState values. Default keeps Update idle, Account makes Update poll
		/// the avatar list, and Avatar means a selection was already handled, so Update does
		/// nothing more.
		/// </summary>
		public const int stateDefault = 0;
		public const int stateAccount = 1;
		public const int stateAvatar = 2;
		/// <summary>
		/// OnGUI shows this text, truncated to 50 characters plus dots.
		/// </summary>
		private string			labelMsg				=	string.Empty;  
		private Color			labelColor				=	Color.green;
		/// <summary>
		/// Each avatar-list event replaces this, and Update replaces it with its own copy;
		/// check_get_enterdbid reads from it.
		/// </summary>
		private Dictionary<UInt64, Dictionary<string, object>> ui_avatarList = null;
		private String            		stringAvatarName  		=   string.Empty;
		private bool			startCreateAvatar		= false;
		/// <summary>
		/// check_get_enterdbid never resets this, so when no entry qualifies it returns the
		/// previous value, which is 0 if nothing was ever selected.
		/// </summary>
		private UInt64			selAvatarDBID			= 0;
		private string			stringAccount			=	string.Empty;  
		private string			stringPasswd			=	GameConfig.defaultPasswd;  
		public static 			Login   _instance;
		private int 			loginState =	stateDefault;
		/// <summary>
		/// This guard lets onReqAvatarList send only one create request until a creation fails.
		/// </summary>
		private bool			createAvatar			= false;

		private float lastChangeMsgTime = 0.0f;


		/// <summary>
		/// Awake runs before Start, so the Lua environment is built before events are registered.
		/// luaScript must already be assigned on the component.
		/// </summary>
		private void Awake()
		{
			initLua();
		}

		private void Start()
		{
			isClone = true;
			// The object survives scene loads, so login state and event registrations persist
			// across scenes.
			DontDestroyOnLoad(gameObject.transform.gameObject);
			_instance = this;
			installEvents();
			List<Type> hotfixTypes = HotfixCfg.by_property;
			hotfixTypes = HotfixCfg.by_field;
			createLoginCoroutine();
			// The relogin check first runs 2 seconds after Start and then every 2 seconds.
			InvokeRepeating("checkReloginRepeat", 2.0f, 2.0f);
		}

		private void checkReloginRepeat()
		{
			// For example, if an attempt began at t=10 and the player has not entered the world,
			// the first check at or after t=70 starts a new attempt and resets the timer. Retries
			// therefore come roughly every 60 to 62 seconds.
			if (!bLoginFinished && Time.time >= fBeginLoginTime + 60.0f)
			{
				createLoginCoroutine();
			}
		}

		public void createLoginCoroutine()
		{
			// The timer starts when the coroutine is scheduled, which is one second before the
			// login request is actually sent.
			fBeginLoginTime = Time.time;
			StartCoroutine( beginlogin() );
		}

		IEnumerator beginlogin()
		{ 
			yield return new WaitForSeconds(1.0f);
			login();
		}

		void installEvents() 
		{ 
			// Each registration binds an event name to a method name on this object as a string,
			// so renaming a handler breaks its binding. OnDestroy removes them all.
			Event.registerOut("onKicked", this, "onKicked");
			Event.registerOut("onDisableConnect", this, "onDisableConnect");
			Event.registerOut("onConnectStatus", this, "onConnectStatus");
			Event.registerOut("onCreateAccountResult", this, "onCreateAccountResult");
			Event.registerOut("onLoginFailed", this, "onLoginFailed");
			Event.registerOut("onVersionNotMatch", this, "onVersionNotMatch");
			Event.registerOut("onScriptVersionNotMatch", this, "onScriptVersionNotMatch");
			Event.registerOut("onLoginBaseappFailed", this, "onLoginBaseappFailed");
			Event.registerOut("onLoginSuccessfully", this, "onLoginSuccessfully");
			Event.registerOut("onLoginBaseapp", this, "onLoginBaseapp");
			Event.registerOut("Loginapp_importClientMessages", this, "Loginapp_importClientMessages");
			Event.registerOut("Baseapp_importClientMessages", this, "Baseapp_importClientMessages");
			Event.registerOut("Baseapp_importClientEntityDef", this, "Baseapp_importClientEntityDef");
			Event.registerOut("onReqAvatarList", this, "onReqAvatarList");
			Event.registerOut("onCreateAvatarResult", this, "onCreateAvatarResult");
			Event.registerOut("onRemoveAvatar", this, "onRemoveAvatar");
			Event.registerOut("onAvatarEnterWorld", this, "onAvatarEnterWorld");
			Event.registerOut("onUpdateUserName", this, "onUpdateUserName");
			Event.registerOut("set_maxClassicLength", this, "set_maxClassicLength");
			Event.registerOut("set_maxClassicKill", this, "set_maxClassicKill");
			Event.registerOut("set_maxLimitLength", this, "set_maxLimitLength");
			Event.registerOut("set_maxLimitKill", this, "set_maxLimitKill");
			Event.registerOut("set_maxPvpFreeLength", this, "set_maxPvpFreeLength");
			Event.registerOut("set_maxPvpFreeKill", this, "set_maxPvpFreeKill");
			Event.registerOut("set_classicLengthRank", this, "set_classicLengthRank");
			Event.registerOut("set_classicKillRank", this, "set_classicKillRank");
			Event.registerOut("set_limitLengthRank", this, "set_limitLengthRank");
			Event.registerOut("set_limitKillRank", this, "set_limitKillRank");
			Event.registerOut("set_maxPveRoyaleChicken", this, "set_maxPveRoyaleChicken");
			Event.registerOut("set_maxPveBlockScore", this, "set_maxPveBlockScore");
			Event.registerOut("set_common_prop", this, "set_common_prop");

			Event.registerOut("onPublicAvatarRPC", this, "onPublicAvatarRPC");
			Event.registerOut("onMainReceiveChatMsg", this, "onMainReceiveChatMsg");
		}

		void OnDestroy()
		{
			Event.deregisterOut(this);
			destoryLua();
	 	}
		
		void OnGUI() 
		{ 
			// A message stays visible for 5 seconds after the last err or info call. For example,
			// info at t=3 shows until t=8.
			if (Time.time >= lastChangeMsgTime + 5.0f)
			{
				return;
			}
			GUIStyle customFont = new GUIStyle();
			// The font is 4% of the screen height, drawn in a band starting 30% from the left and
			// 5% from the top, 40% wide.
			customFont.fontSize = (int)(Screen.height * 0.04f);
			customFont.normal.textColor = Color.white;
			customFont.alignment = TextAnchor.MiddleCenter;
			string showText = labelMsg;
			// A message of 50 or more characters keeps its first 50 and gains "......". A
			// 60-character message therefore shows 56 characters.
			if (labelMsg.Length >= 50)
			{
				showText = labelMsg.Substring(0, 50) + "......";
			}
			GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.05f), showText, customFont);
		} 
		
		public void err(string s)
		{
			labelColor = Color.red;
			labelMsg = s;
			lastChangeMsgTime = Time.time;
		}
		
		public void info(string s)
		{
			labelColor = Color.green;
			labelMsg = s;
			lastChangeMsgTime = Time.time;
		}

		
		public void login()
		{
			// Resetting to default keeps Update idle until onLoginSuccessfully moves the state to
			// Account.
			loginState =  stateDefault;
			// The saved data is loaded only when the unique id has at most one character, and that
			// id becomes the account name.
			if (GameSaveData.cUniqId.Length <= 1)
			{
				GameSaveData.Load();
			}
			stringAccount = GameSaveData.cUniqId;
			info("Connect to server...");
			// The login event carries the account, the password and the UTF-8 bytes of a fixed
			// client tag as extra data.
			Event.fireIn("login", new object[]{stringAccount, stringPasswd, Encoding.UTF8.GetBytes("kbengine_unity3d_demo")});
		}
		
		public void createAccount()
		{ 
			info("Connect to server...");
			Event.fireIn("createAccount", new object[]{stringAccount, stringPasswd, Encoding.UTF8.GetBytes("kbengine_unity3d_demo")});
		}

		public void onCreateAccountResult(UInt16 retcode, byte[] datas)
		{
			// A nonzero code means failure. On success the message depends only on whether the
			// account name is a valid email.
			if(retcode != 0)
			{
				err("CreateAccount is error! err=" + KBEngineApp.app.serverErr(retcode));
				
				return;
			}
			
			if(KBEngineApp.validEmail(stringAccount))
			{
				info("createAccount is successfully, Please activate your Email!");
			}
			else
			{
				info("createAccount is successfully!");
			}
		}
		
		public void onConnectStatus(bool success)
		{
			if(!success)
			{
				err("Connect(" + KBEngineApp.app.getInitArgs().ip + ":" + KBEngineApp.app.getInitArgs().port + ") is error! ");
				return;
			}
			
			info("Connect successfully, please wait...");
		}
		
		public void onLoginFailed(UInt16 failedcode)
		{ 
			// Only for code 20 is the server's extra data appended, decoded as ASCII text.
			if(failedcode == 20)
			{
				err("Login is failed, err=" + KBEngineApp.app.serverErr(failedcode) + ", " + Encoding.ASCII.GetString(KBEngineApp.app.serverdatas()));
			}
			else
			{
				err("Login is failed, err=" + KBEngineApp.app.serverErr(failedcode));
			}
		}
		
		public void onVersionNotMatch(string verInfo, string serVerInfo)
		{
			// An empty message clears any status text currently shown and restarts the 5-second
			// display window.
			err("");
		}

		public void onScriptVersionNotMatch(string verInfo, string serVerInfo)
		{
			err("");
		}

		public void onLoginBaseappFailed(UInt16 failedcode)
		{
			err("LoginBaseapp is failed, err=" + KBEngineApp.app.serverErr(failedcode));
		}
		
		public void onLoginBaseapp()
		{
			info("Lonnect to loginBaseapp, please wait...");
		}
		
		public void onLoginSuccessfully(UInt64 rndUUID, Int32 eid, Account accountEntity)
		{
			info("Login is successfully!");
			// Moving to the Account state lets Update start polling the account's avatars.
			loginState = Login.stateAccount;
		}
		
		public void onKicked(UInt16 failedcode)
		{
			err("Kick, disconnect!, reason=" + KBEngineApp.app.serverErr(failedcode));
		}

		// ---------------------------------------------------------------------------

		public void Loginapp_importClientMessages()
		{
		}

		public void Baseapp_importClientMessages()
		{
		}

		public void Baseapp_importClientEntityDef()
		{
		}

		// <summary> 
		// /** 
		// 服务端响应请求角色列表
		// @param avatarList: {
		// 	dbid : {
		// 	}
		// }
		// */
		public void onReqAvatarList(Dictionary<UInt64, Dictionary<string, object>> avatarList)
		{
			string cRealName = string.Empty;
			ui_avatarList = avatarList;
			// An empty list triggers one create request; createAvatar is reset only when that
			// creation fails, so later empty lists do not request again meanwhile.
			if (ui_avatarList.Count <= 0)
			{
				if (!createAvatar)
				{
					info("Create player avatar");
					createAvatar = true;
					cRealName = GameConfig.getRandDefaultUserName();
					// This requests an avatar of type 1 with a random default name. The name is
					// saved locally at once, before the server replies.
					Event.fireIn("reqCreateAvatar", new object[]{(byte)1, cRealName});
					GameSaveData.cPlayerName = cRealName;
					GameSaveData.Save();
				}
			}
		}

		// </summary> 
		// /** 
		// 服务端响应角色已经创建, 返回创建错误或角色已经被抢注则错误返回值为非0
		// @param retcode: 
		// 	0: 创建成功, 
		// 	1: 错误: 角色已存在， 
		// 	2: 错误: 请求创建的角色类型不存在， 
		// 	3: 错误: 角色名非法或太长
		// @param info: 请求创建的角色的数据
		// 	{
		// 		"dbid": 角色DBID, 为0创建失败
		// 		"name": 角色名称
		// 	}
		// @param avatarList: 
		// 	{
		// 		dbid : {
		// 		}
		// 	}
		// */
		public void onCreateAvatarResult(byte retcode, System.Object info,  Dictionary<UInt64, Dictionary<string, object>>  avatarList)
		{
			 if(retcode != 0)
			{
				err("Error creating avatar, errcode=" + retcode);
				// The next login's empty list requests a new creation.
				createAvatar = false;
				return;
			}
			// On success the returned list goes through onReqAvatarList, which only stores it when
			// it is not empty.
			onReqAvatarList(avatarList);
		}

		// </summary> 
		// /** 
		// 服务端响应被删除了指定角色
		// @param dbid: 请求被删除的角色的dbID，为0表示没有角色被删除
		// @param avatarList: 
		// 	{
		// 		dbid : {
		// 		}
		// 	}
		// /
		public void onRemoveAvatar(UInt64 dbid,  Dictionary<UInt64, Dictionary<string, object>>  avatarList)
		{
			if(dbid == 0)
			{
				err("Delete the avatar error!");
				return;
			}
			onReqAvatarList(avatarList);
		}


		public void onDisableConnect()
		{
			info("Disconnect Server");
			// Clearing the flag lets checkReloginRepeat retry. Once 60 seconds have passed since
			// the last attempt, that happens within about 2 seconds.
			bLoginFinished = false;
		}

		// avatarList	= {
		// 	dbid : {
		// 		"name" : "",
		// 		"dbid" : xx,
		// 		"profession" : "1", 
		// 		"sex" : "1",     
		// 		"forceName" : "",
		// 		"score" : "" ,
		// 		"enteringMap" : "",
		// 		"exp" : ""  
		// 	}
		// }
		UInt64	check_get_enterdbid()
		{
			// This scans in dictionary order and selects the first entry with a non-empty name and
			// a dbid above zero. Each entry must hold a string under "name" and a UInt64 under
			// "dbid", or the casts throw.
			foreach (var key in ui_avatarList.Keys)
			{
				var item = ui_avatarList[key];
				string cRealName = (string)item["name"];
				UInt64	nDbid		= (UInt64)item["dbid"];
				if (cRealName.Length > 0 && nDbid > 0)
				{
					selAvatarDBID	= nDbid;
					break;
				}
			}
			return selAvatarDBID;
		}
		// 当前player进入世界
		public void onAvatarEnterWorld(UInt64 rndUUID, Int32 eid, Avatar avatar)
		{ 
			// Only the local player's avatar ends the login; other avatars entering the world are
			// ignored.
			if (!avatar.isPlayer())
			{
				return;
			}
			info("Login successful");
			bLoginFinished = true;
			// The static reference lets update_avatar_name send rename requests from anywhere.
			playerAatar = avatar;

			GameSaveData.checkReqEnemeyName();
		}

		public void onMainReceiveChatMsg(KBEngine.Entity entity, object oMsg)
		{
			// The message is cast before the player check, so it must be a string even for other
			// entities.
			string cMsg = (string)oMsg;
			if (!entity.isPlayer())
				return;
			info (Chat.convertSayTag(cMsg));
		}
		
		public void onUpdateUserName(KBEngine.Entity entity, object oName)
		{
			// The name is saved only for the player and only when it changed, which avoids
			// rewriting the save on repeated updates.
			if ((entity.isPlayer()) && (GameSaveData.cPlayerName != (string)oName))
			{
				GameSaveData.cPlayerName = (string)oName;
				GameSaveData.Save();
			}
			// The label follows the saved name whichever entity raised the event.
			if(nameLabel != null && nameLabel.text != GameSaveData.cPlayerName)
			{
				nameLabel.text = GameSaveData.cPlayerName;
			}
		}

		/// <summary>
		/// Each of these setters stores a value only for the local player, and the value must be a
		/// boxed int or the cast throws.
		/// </summary>
		public void set_maxClassicLength(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxClassicLength = (int)v;
			}
		}

		public void set_maxClassicKill(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				// The server's best classic-mode kill count.
				GameSaveData.maxClassicKill = (int)v;
			}
		}

		public void set_maxLimitLength(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxLimitLength = (int)v;
			}
		}

		public void set_maxLimitKill(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxLimitKill = (int)v;
			}
		}

		public void set_maxPvpFreeLength(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxPvpFreeLength = (int)v;
			}
		}

		public void set_maxPvpFreeKill(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxPvpFreeKill = (int)v;
			}
		}

		public void set_maxPveRoyaleChicken(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxPveRoyaleChicken = (int)v;
			}
		}

		public void set_maxPveBlockScore(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.maxPveBlockScore = (int)v;
			}
		}

		public void set_classicLengthRank(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.classicLengthRank = (int)v;
			}
		}

		public void set_classicKillRank(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.classicKillRank = (int)v;
			}
		}

		public void set_limitLengthRank(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.limitLengthRank = (int)v;
			}
		}

		public void set_limitKillRank(KBEngine.Entity entity, object v)
		{
			if (entity.isPlayer())
			{
				GameSaveData.limitKillRank = (int)v;
			}
		}

		[CSharpCallLua]
		public interface ICS2LuaSetProp {
			int setCommonProp(object entity, object propName, object propNew, object propOld);
			void onPublicAvatarRPC(string callName, string data);
		}
		public void set_common_prop(KBEngine.Entity entity, object propName, object propNew, object propOld)
		{
			if (!entity.isPlayer())
				return;
			LuaEnv luaEnv = LuaEnvMgr.get_instance();
			// The whole script is run again in the global environment on each call, so the
			// cs2LuaInterface table can be read from Global. The sandbox used by initLua would
			// hide it there.
			luaEnv.DoString(luaScript.text.ToString(), "chunk", null);
			ICS2LuaSetProp cs2LuaInterface = luaEnv.Global.Get<ICS2LuaSetProp>("cs2LuaInterface");
			cs2LuaInterface.setCommonProp(entity, propName, propNew, propOld);
		}

		public void onPublicAvatarRPC(KBEngine.Entity entity, string callName, string data)
		{
			try{
				// Three names set ad intervals directly, and Convert.ToInt32 throws on non-numeric
				// data. Every other call name is passed to the Lua script as strings.
				if(callName.Equals("setInterstitialInterval"))
				{
					int interval = Convert.ToInt32(data);
					AdmobDlg.setInterstitialInterval(interval);
				}else if(callName.Equals("setXiaomiInsertInterval"))
				{
					int interval = Convert.ToInt32(data);
					XiaoMiSDK.setInterstitialInterval(interval);
				}else if(callName.Equals("setXiaomiBannerInterval"))
				{
					int interval = Convert.ToInt32(data);
					XiaoMiSDK.setBannerInterval(interval);
				}else{
					LuaEnv luaEnv = LuaEnvMgr.get_instance();
					luaEnv.DoString(luaScript.text.ToString(), "chunk", null);
					ICS2LuaSetProp cs2LuaInterface = luaEnv.Global.Get<ICS2LuaSetProp>("cs2LuaInterface");
					cs2LuaInterface.onPublicAvatarRPC(Convert.ToString(callName),Convert.ToString(data));
				}
			}finally{
			}
		}

		public void update_avatar_name(string cNewName)
		{
			// A rename is sent only after the player's avatar has entered the world.
			if (playerAatar == null)
				return;
			Event.fireIn("updateUserName", new object[]{cNewName});
		}
		void Update ()  
		{
			if (loginState == Login.stateDefault)
			{
				return;
			}
			if (loginState == Login.stateAccount && KBEngineApp.app.entity_type == "Account")
			{
				Account player = (Account)KBEngineApp.app.player();
				if (player != null)
				{
					// Copying the avatars means later changes to the Account's own dictionary do
					// not alter the stored list. The inner dictionaries are still shared.
					ui_avatarList = new Dictionary<UInt64, Dictionary<string, object>>(player.avatars);
					if (ui_avatarList.Count > 0)
					{
						// The state changes before selection, so the selection runs only once even
						// when no avatar qualifies and nothing is sent.
						loginState = Login.stateAvatar;
						check_get_enterdbid();
						if (selAvatarDBID > 0)
						{
							info("Login...");
							Event.fireIn("selectAvatarGame", new object[]{selAvatarDBID});
						}
					}
				}

			}
		}

		/// <summary>
		/// These statics are shared by every instance and outlive scene changes; Start sets
		/// isClone.
		/// </summary>
		public static bool isClone = false;
		public UILabel nameLabel = null;
		public static Avatar playerAatar = null;
		public static bool bLoginFinished = false;
		public static float fBeginLoginTime = 0.0f;

        private LuaTable scriptEnv;
		public TextAsset luaScript;
        /// <summary>
        /// The static initializer runs once, so every Login instance uses this single LuaEnv.
        /// </summary>
        internal static LuaEnv luaEnv = LuaEnvMgr.get_instance(); //all lua behaviour shared one luaenv only!
		void initLua()
		{
            // scriptEnv gets a metatable whose __index points at the globals. The script can read
            // globals, but its own globals land in scriptEnv, which limits clashes between
            // scripts.
            scriptEnv = luaEnv.NewTable();

            // 为每个脚本设置一个独立的环境，可一定程度上防止脚本间全局变量、函数冲突
            LuaTable meta = luaEnv.NewTable();
            meta.Set("__index", luaEnv.Global);
            scriptEnv.SetMetaTable(meta);
            meta.Dispose();

			// "self" gives the script a reference to this component.
			scriptEnv.Set("self", this);
			// The script runs inside scriptEnv under the chunk name "cs2LuaInterface".
			luaEnv.DoString(luaScript.text, "cs2LuaInterface", scriptEnv);
		}

		void destoryLua()
		{
            // Only the per-script table is released; the shared LuaEnv stays alive for other
            // users.
            scriptEnv.Dispose();
		}
	} 
} 
