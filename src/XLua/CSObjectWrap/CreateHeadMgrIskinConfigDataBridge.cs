/*
 * Lets a Lua table stand in for CreateHeadMgr.IskinConfigData: getUserPrefab calls the table's own
 * getUserPrefab function with the table as self plus skinName, and converts the result to a
 * GameObject. Each call holds luaEnvLock, so only one thread at a time uses the shared Lua state.
 */
using XLua;

using System;

using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap

{

    public class CreateHeadMgrIskinConfigDataBridge : LuaBase, CreateHeadMgr.IskinConfigData

    {
        public CreateHeadMgrIskinConfigDataBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)

        {

        }



        public static LuaBase __Create(int reference, LuaEnv luaenv)

        {

            return new CreateHeadMgrIskinConfigDataBridge(reference, luaenv);

        }

        

        public UnityEngine.GameObject getUserPrefab(System.String skinName)

        {

            lock (luaEnv.luaEnvLock)

            {

                var L = luaEnv.L;

                int oldTop = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);

                var translator = luaEnv.translator;

                LuaAPI.lua_getref(L, this.luaReference);

				LuaAPI.xlua_pushasciistring(L, "getUserPrefab");

				if (LuaAPI.xlua_pgettable(L, -2) != 0)

				{

					luaEnv.ThrowExceptionFromError(oldTop - 1);

				}

				if (!LuaAPI.lua_isfunction(L, -1))

				{

					LuaAPI.xlua_pushasciistring(L, "no such function getUserPrefab");

					luaEnv.ThrowExceptionFromError(oldTop - 1);

				}

				// Counting from oldTop + 1, the stack holds table then function. Copying the table
				// and removing the original leaves function then table, so after skinName is
				// pushed, lua_pcall gets two arguments and leaves its one result at oldTop + 1.
				LuaAPI.lua_pushvalue(L, -2);

                LuaAPI.lua_remove(L, -3);

				LuaAPI.lua_pushstring(L, skinName);

                int __gen_error = LuaAPI.lua_pcall(L, 2, 1, oldTop);

                if(__gen_error != 0)

                    luaEnv.ThrowExceptionFromError(oldTop - 1);

                UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, oldTop + 1, typeof(UnityEngine.GameObject));

                LuaAPI.lua_settop(L, oldTop - 1);

                return __gen_ret;

            }

        }

    }

}
