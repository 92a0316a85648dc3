/*
 * Lets a Lua table stand in for CreateHeadMgr.IuserGameData: getUseSkin calls the table's
 * getUseSkin function with the table as its only argument and returns the result as a string,
 * while holding luaEnvLock.
 */
using XLua;

using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap

{

    public class CreateHeadMgrIuserGameDataBridge : LuaBase, CreateHeadMgr.IuserGameData

    {
        public CreateHeadMgrIuserGameDataBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)

        {

        }



        public static LuaBase __Create(int reference, LuaEnv luaenv)

        {

            return new CreateHeadMgrIuserGameDataBridge(reference, luaenv);

        }

        public System.String getUseSkin()

        {

            lock (luaEnv.luaEnvLock)

            {

                var L = luaEnv.L;

                // oldTop is the error handler's slot, later passed to lua_pcall. The error paths
                // pass oldTop - 1 and the normal path sets the stack back to it, the depth before
                // this call.
                int oldTop = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);

                LuaAPI.lua_getref(L, this.luaReference);

				LuaAPI.xlua_pushasciistring(L, "getUseSkin");

				if (LuaAPI.xlua_pgettable(L, -2) != 0)

				{

					luaEnv.ThrowExceptionFromError(oldTop - 1);

				}

				if (!LuaAPI.lua_isfunction(L, -1))

				{

					LuaAPI.xlua_pushasciistring(L, "no such function getUseSkin");

					luaEnv.ThrowExceptionFromError(oldTop - 1);

				}

				LuaAPI.lua_pushvalue(L, -2);

                LuaAPI.lua_remove(L, -3);

                int __gen_error = LuaAPI.lua_pcall(L, 1, 1, oldTop);

                if(__gen_error != 0)

                    luaEnv.ThrowExceptionFromError(oldTop - 1);

                System.String __gen_ret = LuaAPI.lua_tostring(L, oldTop + 1);

                LuaAPI.lua_settop(L, oldTop - 1);

                return __gen_ret;

            }

        }

        

    }

}
