/*
 * Exposes EnemySpawn to Lua through xLua: four methods and six fields on instances, and the static
 * _instance on the class table. Each callback resolves the ObjectTranslator for the calling state
 * and reads the target from slot 1; static members have no target. It then calls, reads or writes
 * exactly one member and returns the number of results pushed. Exceptions become Lua errors
 * carrying the exception text. Through this, Lua can drive spawning and also replace the prefabs,
 * the enemy list and the singleton that EnemyAI and the spawner read.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    public class EnemySpawnWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(EnemySpawn);
            // The counts match what follows: 4 methods, 6 getters and 6 setters.
            Utils.BeginObjectRegister(type, L, translator, 0, 4, 6, 6, -1);

            // -3, -2 and -1 address the method, getter and setter tables created by
            // BeginObjectRegister.
            Utils.RegisterFunc(L, -3, "delay_add_a_enemy", _m_delay_add_a_enemy);
            Utils.RegisterFunc(L, -3, "del_a_enemy", _m_del_a_enemy);
            Utils.RegisterFunc(L, -3, "generate_comm_init_enemy", _m_generate_comm_init_enemy);
            Utils.RegisterFunc(L, -3, "generate_royale_init_enemy", _m_generate_royale_init_enemy);

            // Every field is registered here as a getter and again below as a setter, so all six
            // can be written from Lua.
            Utils.RegisterFunc(L, -2, "enemyPrefab", _g_get_enemyPrefab);
            Utils.RegisterFunc(L, -2, "bigCircleDetectPrefab", _g_get_bigCircleDetectPrefab);
            Utils.RegisterFunc(L, -2, "remoteDetectItemPrefab", _g_get_remoteDetectItemPrefab);
            Utils.RegisterFunc(L, -2, "commonEnemyAIRemoteDetectPrefab", _g_get_commonEnemyAIRemoteDetectPrefab);
            Utils.RegisterFunc(L, -2, "enemyList", _g_get_enemyList);
            Utils.RegisterFunc(L, -2, "defaultSkinPrefab", _g_get_defaultSkinPrefab);

            Utils.RegisterFunc(L, -1, "enemyPrefab", _s_set_enemyPrefab);
            Utils.RegisterFunc(L, -1, "bigCircleDetectPrefab", _s_set_bigCircleDetectPrefab);
            Utils.RegisterFunc(L, -1, "remoteDetectItemPrefab", _s_set_remoteDetectItemPrefab);
            Utils.RegisterFunc(L, -1, "commonEnemyAIRemoteDetectPrefab", _s_set_commonEnemyAIRemoteDetectPrefab);
            Utils.RegisterFunc(L, -1, "enemyList", _s_set_enemyList);
            Utils.RegisterFunc(L, -1, "defaultSkinPrefab", _s_set_defaultSkinPrefab);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The class table also gets a static getter and setter for _instance, the only static
            // member exposed.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
            Utils.RegisterFunc(L, -2, "_instance", _g_get__instance);
            Utils.RegisterFunc(L, -1, "_instance", _s_set__instance);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a bare constructor call is accepted, with the class table as the sole stack
                // entry.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    EnemySpawn created = new EnemySpawn();
                    translator.Push(L, created);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // Exception.ToString supplies the message and stack trace that Lua sees.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to EnemySpawn constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_delay_add_a_enemy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // No arguments are read, so any extra Lua arguments are ignored.
                self.delay_add_a_enemy();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_del_a_enemy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to a GameObject, and a nil argument arrives as null and is
                // passed on as it is.
                UnityEngine.GameObject enemy = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                self.del_a_enemy(enemy);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_generate_comm_init_enemy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // The overload is picked by argument count and Lua types: (count, isFriend) with a
                // number and a boolean, or (count) alone with isFriend false. Any other shape,
                // such as isFriend given as a string, reaches the invalid-arguments error.
                int argCount = LuaAPI.lua_gettop(L);

                if (argCount == 3 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
                {
                    // A count of 0 or less builds no enemies.
                    int count = LuaAPI.xlua_tointeger(L, 2);
                    bool isFriend = LuaAPI.lua_toboolean(L, 3);
                    // isFriend true sends every new enemy down the plain, non-remote-detect path.
                    self.generate_comm_init_enemy(count, isFriend);
                    return 0;
                }
                if (argCount == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    int count = LuaAPI.xlua_tointeger(L, 2);
                    self.generate_comm_init_enemy(count, false);
                    return 0;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached when neither argument shape matched and no exception was raised.
            return LuaAPI.luaL_error(L, "invalid arguments to EnemySpawn.generate_comm_init_enemy!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_generate_royale_init_enemy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Lua cannot pass bIsCommon or bIsFriend here, so the defaults false, false always
                // apply, and FloodingControl decides whether the detection-cube path is taken.
                self.generate_royale_init_enemy();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_enemyPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Getters push the current field value; the return of 1 below reports that single
                // value.
                translator.Push(L, self.enemyPrefab);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_bigCircleDetectPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Same getter pattern as enemyPrefab, applied to bigCircleDetectPrefab.
                translator.Push(L, self.bigCircleDetectPrefab);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_remoteDetectItemPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Lua can read this to see whether the builder's detection-cube variant is
                // available.
                translator.Push(L, self.remoteDetectItemPrefab);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_commonEnemyAIRemoteDetectPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                translator.Push(L, self.commonEnemyAIRemoteDetectPrefab);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get__instance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Static getter: no object is read from the stack, and it pushes whatever
                // EnemySpawn._instance holds at the time of the call.
                translator.Push(L, EnemySpawn._instance);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_enemyList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Exposes the list that delay_add_a_enemy scans and del_a_enemy shrinks.
                translator.Push(L, self.enemyList);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_defaultSkinPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                translator.Push(L, self.defaultSkinPrefab);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_enemyPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Setters take the instance from slot 1 and the new value from slot 2, converted
                // by GetObject. Returning 0 pushes nothing back.
                self.enemyPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_bigCircleDetectPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                self.bigCircleDetectPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_remoteDetectItemPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Setting this to nil makes generate_royale_init_enemy skip the detection-cube
                // build even when FloodingControl picks the remote-detect path.
                self.remoteDetectItemPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_commonEnemyAIRemoteDetectPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Uses the same conversion and slot layout as the other prefab setters.
                self.commonEnemyAIRemoteDetectPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set__instance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A static setter has no target object, so the new value is in slot 1 rather than
                // slot 2. It replaces the singleton that EnemyAI and delay_add_a_enemy read.
                EnemySpawn._instance = (EnemySpawn)translator.GetObject(L, 1, typeof(EnemySpawn));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_enemyList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // Replacing the list gives the spawner a different list. Enemies held only in the
                // old list are no longer reused or counted by delay_add_a_enemy.
                self.enemyList = (List<UnityEngine.GameObject>)translator.GetObject(L, 2, typeof(List<UnityEngine.GameObject>));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_defaultSkinPrefab(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemySpawn self = (EnemySpawn)translator.FastGetCSObj(L, 1);
                // defaultSkinPrefab's name is the fallback skin key when a random skin has no
                // prefab, so this changes which skin replaces missing ones.
                self.defaultSkinPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
