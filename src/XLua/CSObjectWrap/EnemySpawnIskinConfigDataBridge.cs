/*
 * Lets a Lua table act as EnemySpawn.IskinConfigData. Each interface method looks up the
 * same-named function on the referenced table, calls it with the table as self and converts the
 * single result back to C#. Both calls hold luaEnvLock for their whole run and reset the Lua stack
 * to where it started.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class EnemySpawnIskinConfigDataBridge : LuaBase, EnemySpawn.IskinConfigData
    {
        public static LuaBase __Create(int reference, LuaEnv luaenv)
        {
            return new EnemySpawnIskinConfigDataBridge(reference, luaenv);
        }

        public EnemySpawnIskinConfigDataBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public UnityEngine.GameObject getUserPrefab(string skinName)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.L;
                // Pushes the error handler and keeps its slot. Later positions are relative to it,
                // and settop(errFunc - 1) removes everything this call pushed.
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;

                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "getUserPrefab");
                // pgettable replaces the key with the field's value. A nonzero result means the
                // lookup itself raised an error, which is rethrown as a C# exception.
                if (LuaAPI.xlua_pgettable(L, -2) != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                if (!LuaAPI.lua_isfunction(L, -1))
                {
                    LuaAPI.xlua_pushasciistring(L, "no such function getUserPrefab");
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // Copies the table above the function and drops the original, leaving function,
                // self and then skinName, as a colon-style call needs.
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_remove(L, -3);
                LuaAPI.lua_pushstring(L, skinName);

                // Two arguments and one result. On failure, the handler's message is on the stack
                // and is thrown as a C# exception.
                int callResult = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (callResult != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                // The single result sits just above the handler. It is read as a GameObject, so a
                // nil return gives null, which EnemySpawn treats as no prefab for that skin.
                UnityEngine.GameObject prefab = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return prefab;
            }
        }

        public string getRandomSkin()
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.L;
                int errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);

                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "getRandomSkin");
                if (LuaAPI.xlua_pgettable(L, -2) != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                if (!LuaAPI.lua_isfunction(L, -1))
                {
                    LuaAPI.xlua_pushasciistring(L, "no such function getRandomSkin");
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_remove(L, -3);

                // Only self is passed, and the result is read as a string before the stack is
                // reset.
                int callResult = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (callResult != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }

                string skin = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return skin;
            }
        }
    }
}
