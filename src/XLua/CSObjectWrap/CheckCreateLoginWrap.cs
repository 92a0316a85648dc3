/*
 * Exposes CheckCreateLogin to Lua through xLua with a no-argument constructor and one read-write
 * instance field, LoginObj, which holds a UnityEngine.GameObject. Each callback catches C#
 * exceptions and turns them into Lua errors.
 */
using System;



using XLua;

using LuaAPI = XLua.LuaDLL.Lua;



namespace XLua.CSObjectWrap

{
    public class CheckCreateLoginWrap 

    {

        public static void __Register(IntPtr L)

        {

            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            System.Type type = typeof(CheckCreateLogin);

            // The counts match the one getter and one setter registered below, with no metamethods
            // or methods; change them together with the RegisterFunc calls.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 1, 1, -1);


            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LoginObj", _g_get_LoginObj);


            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LoginObj", _s_set_LoginObj);


            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The trailing 0, 0 mean the class table gets no static getters or setters, only the
            // constructor.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);

            

			

			Utils.EndClassRegister(type, L, translator);

        }



        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int __CreateInstance(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                // Only a bare call with nothing beyond slot 1 constructs an object; any extra
                // argument leads to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)

                {
                    
                    CheckCreateLogin __cl_gen_ret = new CheckCreateLogin();

                    translator.Push(L, __cl_gen_ret);

                    return 1;

                }

            }

            catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return LuaAPI.luaL_error(L, "invalid arguments to CheckCreateLogin constructor!");

        }

        

        

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_LoginObj(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckCreateLogin gen_to_be_invoked = (CheckCreateLogin)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.LoginObj);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }

        

        

        

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_LoginObj(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                // Slot 1 is the CheckCreateLogin being assigned to and slot 2 the new value.
                // GetObject converts it toward GameObject before the cast, and the 0 result tells
                // Lua nothing was pushed.
                CheckCreateLogin gen_to_be_invoked = (CheckCreateLogin)translator.FastGetCSObj(L, 1);

                

                    gen_to_be_invoked.LoginObj = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }

    }

}
