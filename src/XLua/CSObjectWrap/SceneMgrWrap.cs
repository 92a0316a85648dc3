/*
 * Exposes SceneMgr to Lua through xLua. __Register fills the instance metatable with 14 methods, 3
 * field getters and 3 field setters, and fills the class table with 3 static functions and a
 * constructor stub. Each callback looks up the ObjectTranslator for the Lua state, reads the
 * SceneMgr from stack slot 1 and any arguments from slot 2 onward, and calls the matching SceneMgr
 * member. It then pushes any result and returns the count of values pushed. A C# exception is
 * caught and reraised through luaL_error, so Lua sees a normal error carrying the exception text.
 */
using System;
using XLua;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
	public class SceneMgrWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
			Type type = typeof(SceneMgr);
			// The counts 0, 14, 3, 3 are the meta, method, getter and setter slots to reserve, and
			// they match the RegisterFunc calls below, so adding or removing a binding means
			// changing them too.
			Utils.BeginObjectRegister (type, L, translator, 0, 14, 3, 3, -1);

			// Index -3 is the method table that BeginObjectRegister left on the stack; the getter
			// and setter tables sit above it at -2 and -1.
			Utils.RegisterFunc (L, -3, "playerDie", _m_playerDie);
			Utils.RegisterFunc (L, -3, "reqCreatePvePlayer", _m_reqCreatePvePlayer);
			Utils.RegisterFunc (L, -3, "onCreatePvpPlayer", _m_onCreatePvpPlayer);
			Utils.RegisterFunc (L, -3, "initHeadName", _m_initHeadName);
			Utils.RegisterFunc (L, -3, "setBodyLen", _m_setBodyLen);
			Utils.RegisterFunc (L, -3, "setKill", _m_setKill);
			Utils.RegisterFunc (L, -3, "setOtherPlayerTargetPosition", _m_setOtherPlayerTargetPosition);
			Utils.RegisterFunc (L, -3, "setHeadName", _m_setHeadName);
			Utils.RegisterFunc (L, -3, "checkCreateEnemyAgain", _m_checkCreateEnemyAgain);
			Utils.RegisterFunc (L, -3, "checkCreateCenterAndStoneAndGrassland", _m_checkCreateCenterAndStoneAndGrassland);
			Utils.RegisterFunc (L, -3, "checkCreateEnemy", _m_checkCreateEnemy);
			Utils.RegisterFunc (L, -3, "startFight", _m_startFight);
			Utils.RegisterFunc (L, -3, "enterScene", _m_enterScene);
			Utils.RegisterFunc (L, -3, "serverSendKillSoundInfo", _m_serverSendKillSoundInfo);

			// Getters go into the table at -2, so reading obj.createHeadMgrObj from Lua runs
			// _g_get_createHeadMgrObj.
			Utils.RegisterFunc (L, -2, "createHeadMgrObj", _g_get_createHeadMgrObj);
			Utils.RegisterFunc (L, -2, "EnemySpawnObj", _g_get_EnemySpawnObj);
			Utils.RegisterFunc (L, -2, "RoyaleSpawnObj", _g_get_RoyaleSpawnObj);

			// The setters reuse the getter names, but because they sit in the table at -1 they
			// handle assignment, not reads.
			Utils.RegisterFunc (L, -1, "createHeadMgrObj", _s_set_createHeadMgrObj);
			Utils.RegisterFunc (L, -1, "EnemySpawnObj", _s_set_EnemySpawnObj);
			Utils.RegisterFunc (L, -1, "RoyaleSpawnObj", _s_set_RoyaleSpawnObj);

			// The same translator and type must be passed here as to BeginObjectRegister; every
			// optional hook is null.
			Utils.EndObjectRegister (type, L, translator, null, null, null, null, null);

			// __CreateInstance becomes the class table's constructor, and static functions are
			// then registered at index -4 until EndClassRegister.
			Utils.BeginClassRegister (type, L, __CreateInstance, 4, 0, 0);
			Utils.RegisterFunc (L, -4, "GetInstance", _m_GetInstance_xlua_st_);
			Utils.RegisterFunc (L, -4, "get_normal_food_num", _m_get_normal_food_num_xlua_st_);
			Utils.RegisterFunc (L, -4, "get_max_food_num", _m_get_max_food_num_xlua_st_);
			Utils.EndClassRegister (type, L, translator);
		}

		/// <summary>
		/// Any attempt from Lua to call SceneMgr as a constructor ends in a Lua error, so Lua can
		/// only obtain instances from GetInstance.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int __CreateInstance(IntPtr L)
		{
			return LuaAPI.luaL_error (L, "SceneMgr does not have a constructor!");
		}

		/// <summary>
		/// Static function: nothing is read from the stack, and the single returned value is
		/// whatever SceneMgr.GetInstance gives, pushed through the translator.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_GetInstance_xlua_st_(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr result = SceneMgr.GetInstance ();
				translator.Push (L, result);
				return 1;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_playerDie(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				// FastGetCSObj takes slot 1 as the receiver, which is what Lua's colon call syntax
				// puts there; calling with a dot shifts every argument by one, and the resulting
				// cast or call failure is caught below.
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Slot 2 is converted by the translator to a GameObject and cast; a value of
				// another type makes the cast throw inside the try.
				GameObject obj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
				self.playerDie (obj);
				// playerDie returns nothing, so no values are left for Lua.
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_reqCreatePvePlayer(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				self.reqCreatePvePlayer ();
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_onCreatePvpPlayer(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// The entity in slot 2 is converted through the translator as KBEngine.Entity
				// before onCreatePvpPlayer is called.
				KBEngine.Entity entity = (KBEngine.Entity)translator.GetObject (L, 2, typeof(KBEngine.Entity));
				GameObject result = self.onCreatePvpPlayer (entity);
				// The GameObject returned by onCreatePvpPlayer is pushed as the single Lua result.
				translator.Push (L, result);
				return 1;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_initHeadName(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				GameObject obj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
				bool result = self.initHeadName (obj);
				// The bool from initHeadName is pushed as a native Lua boolean rather than through
				// the translator.
				LuaAPI.lua_pushboolean (L, result);
				return 1;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_get_normal_food_num_xlua_st_(IntPtr L)
		{
			// No translator or receiver is needed because get_normal_food_num is static and takes
			// no arguments.
			try {
				int result = SceneMgr.get_normal_food_num ();
				// The int is pushed as a Lua integer, which is the single value returned.
				LuaAPI.xlua_pushinteger (L, result);
				return 1;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_get_max_food_num_xlua_st_(IntPtr L)
		{
			try {
				// Same pattern as get_normal_food_num: a static call whose int result is the only
				// value pushed.
				int result = SceneMgr.get_max_food_num ();
				LuaAPI.xlua_pushinteger (L, result);
				return 1;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_setBodyLen(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				GameObject obj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
				// Slot 3 is read as an integer for the body length; slot 2 must be the GameObject.
				int len = LuaAPI.xlua_tointeger (L, 3);
				self.setBodyLen (obj, len);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_setKill(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				GameObject obj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
				// The kill count comes from slot 3, after the receiver in slot 1 and the
				// GameObject in slot 2.
				int kill = LuaAPI.xlua_tointeger (L, 3);
				self.setKill (obj, kill);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_setOtherPlayerTargetPosition(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Arguments are taken in the order entity (slot 2), GameObject (slot 3), target
				// (slot 4), and that order must match the Lua call.
				KBEngine.Entity entity = (KBEngine.Entity)translator.GetObject (L, 2, typeof(KBEngine.Entity));
				GameObject obj = (GameObject)translator.GetObject (L, 3, typeof(GameObject));
				Vector2 target;
				// The Vector2 struct is filled through the translator's out-parameter Get overload
				// for slot 4.
				translator.Get (L, 4, out target);
				self.setOtherPlayerTargetPosition (entity, obj, target);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_setHeadName(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				GameObject obj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
				// The name in slot 3 is read with lua_tostring and handed to setHeadName
				// unchanged.
				string name = LuaAPI.lua_tostring (L, 3);
				self.setHeadName (obj, name);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_checkCreateEnemyAgain(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Takes no arguments beyond the receiver and returns no values;
				// checkCreateCenterAndStoneAndGrassland and checkCreateEnemy follow the same
				// shape.
				self.checkCreateEnemyAgain ();
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_checkCreateCenterAndStoneAndGrassland(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				self.checkCreateCenterAndStoneAndGrassland ();
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_checkCreateEnemy(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				self.checkCreateEnemy ();
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_startFight(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Slot 2 is read as an integer and passed straight to startFight with no range
				// check here.
				int fightType = LuaAPI.xlua_tointeger (L, 2);
				self.startFight (fightType);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_enterScene(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// The scene name in slot 2 is passed to enterScene as read by lua_tostring.
				string sceneName = LuaAPI.lua_tostring (L, 2);
				self.enterScene (sceneName);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _m_serverSendKillSoundInfo(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Four arguments are read in stack order: kill type in slot 2, cell size in slot
				// 3, killer name in slot 4 and victim name in slot 5.
				int killusertype = LuaAPI.xlua_tointeger (L, 2);
				int killcellsize = LuaAPI.xlua_tointeger (L, 3);
				string killusername = LuaAPI.lua_tostring (L, 4);
				string beKillername = LuaAPI.lua_tostring (L, 5);
				self.serverSendKillSoundInfo (killusertype, killcellsize, killusername, beKillername);
				return 0;
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_createHeadMgrObj(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Reads the createHeadMgrObj field of the receiver and pushes it; the return of 1
				// after the try tells Lua one value was produced.
				translator.Push (L, self.createHeadMgrObj);
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_EnemySpawnObj(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Same getter shape as createHeadMgrObj, applied to the EnemySpawnObj field.
				translator.Push (L, self.EnemySpawnObj);
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _g_get_RoyaleSpawnObj(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Same getter shape as createHeadMgrObj, applied to the RoyaleSpawnObj field.
				translator.Push (L, self.RoyaleSpawnObj);
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_createHeadMgrObj(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// For assignment, slot 1 holds the object and slot 2 the new value, which is
				// converted to a GameObject before being stored in the field.
				self.createHeadMgrObj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
			// A setter yields no values, so 0 is returned once the assignment succeeds.
			return 0;
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_EnemySpawnObj(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Same setter shape as createHeadMgrObj: slot 2 is converted and stored in
				// EnemySpawnObj.
				self.EnemySpawnObj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		private static int _s_set_RoyaleSpawnObj(IntPtr L)
		{
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find (L);
				SceneMgr self = (SceneMgr)translator.FastGetCSObj (L, 1);
				// Same setter shape as createHeadMgrObj: slot 2 is converted and stored in
				// RoyaleSpawnObj.
				self.RoyaleSpawnObj = (GameObject)translator.GetObject (L, 2, typeof(GameObject));
			} catch (Exception ex) {
				return LuaAPI.luaL_error (L, "c# exception:" + ex);
			}
			return 0;
		}
	}
}
