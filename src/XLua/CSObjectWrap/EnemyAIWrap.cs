/*
 * Exposes EnemyAI to Lua through xLua. __Register fills the instance tables with two methods and
 * the read-write fields responseTime and fDebugLastCollideBodyTime, and gives the class table
 * __CreateInstance as its constructor. Each callback finds the ObjectTranslator for the calling
 * Lua state, takes the EnemyAI from stack slot 1, does one thing and returns how many values it
 * pushed. Any C# exception becomes a Lua error carrying the exception text, so the failure
 * surfaces in the calling Lua code.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    public class EnemyAIWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(EnemyAI);
            // The trailing counts size the method, getter and setter tables for the two entries of
            // each that are registered below.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 2, 2, -1);

            // Index -3 is the method table, -2 the getter table and -1 the setter table created by
            // BeginObjectRegister.
            Utils.RegisterFunc(L, -3, "set_enemy_ai_direction", _m_set_enemy_ai_direction);
            Utils.RegisterFunc(L, -3, "set_enemy_run_end_time", _m_set_enemy_run_end_time);

            Utils.RegisterFunc(L, -2, "responseTime", _g_get_responseTime);
            Utils.RegisterFunc(L, -2, "fDebugLastCollideBodyTime", _g_get_fDebugLastCollideBodyTime);

            Utils.RegisterFunc(L, -1, "responseTime", _s_set_responseTime);
            Utils.RegisterFunc(L, -1, "fDebugLastCollideBodyTime", _s_set_fDebugLastCollideBodyTime);

            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The class table gets only the constructor; no static members of EnemyAI are exposed.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A stack of exactly one entry means the constructor was called with no arguments
                // beyond the class table. Any other count falls through to the invalid-arguments
                // error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    // Builds the component with new and pushes it to Lua as one result.
                    EnemyAI created = new EnemyAI();
                    translator.Push(L, created);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // The exception text, including the stack trace that Exception.ToString adds,
                // becomes the Lua error message.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to EnemyAI constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_set_enemy_ai_direction(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Methods are called with colon syntax, so slot 1 holds the EnemyAI instance.
                EnemyAI self = (EnemyAI)translator.FastGetCSObj(L, 1);
                self.set_enemy_ai_direction();
                // Returning 0 tells Lua the call produced no results.
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_set_enemy_run_end_time(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemyAI self = (EnemyAI)translator.FastGetCSObj(L, 1);
                self.set_enemy_run_end_time();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_responseTime(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemyAI self = (EnemyAI)translator.FastGetCSObj(L, 1);
                // The float is pushed as a Lua number, and the return of 1 below reports that
                // single value.
                LuaAPI.lua_pushnumber(L, self.responseTime);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_fDebugLastCollideBodyTime(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemyAI self = (EnemyAI)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, self.fDebugLastCollideBodyTime);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_responseTime(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemyAI self = (EnemyAI)translator.FastGetCSObj(L, 1);
                // The setter gets the object in slot 1 and the new value in slot 2. lua_tonumber
                // yields 0 for anything that is not a number or numeric string, and the result is
                // narrowed to float.
                self.responseTime = (float)LuaAPI.lua_tonumber(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_fDebugLastCollideBodyTime(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                EnemyAI self = (EnemyAI)translator.FastGetCSObj(L, 1);
                // Uses the same slot layout and conversion as the responseTime setter.
                self.fDebugLastCollideBodyTime = (float)LuaAPI.lua_tonumber(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
