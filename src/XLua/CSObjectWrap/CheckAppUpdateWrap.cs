/*
 * Exposes CheckAppUpdate to Lua through xLua, turning field reads and writes made in Lua into
 * calls on static C# callbacks. __Register fills an instance table with getters and setters for
 * noticeMsgLabel, confirmUpdateButton and exitGameButton. It then fills a class table with the
 * constructor and the static iCheckUpdateState accessors. Instance callbacks take the target
 * object from Lua stack slot 1 and, for setters, the new value from slot 2. Each callback catches
 * C# exceptions and raises them as Lua errors carrying the exception text.
 */
using System;



using XLua;

using LuaAPI = XLua.LuaDLL.Lua;



namespace XLua.CSObjectWrap

{
    public class CheckAppUpdateWrap 

    {

        public static void __Register(IntPtr L)

        {

            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            System.Type type = typeof(CheckAppUpdate);

            // The counts 0, 0, 3, 3 stand for zero metamethods, zero methods, three getters and
            // three setters, matching the six RegisterFunc calls below. Keep them in step when a
            // field is added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 3, 3, -1);


            Utils.RegisterFunc(L, Utils.GETTER_IDX, "noticeMsgLabel", _g_get_noticeMsgLabel);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "confirmUpdateButton", _g_get_confirmUpdateButton);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "exitGameButton", _g_get_exitGameButton);


            Utils.RegisterFunc(L, Utils.SETTER_IDX, "noticeMsgLabel", _s_set_noticeMsgLabel);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "confirmUpdateButton", _s_set_confirmUpdateButton);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "exitGameButton", _s_set_exitGameButton);


            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // __CreateInstance becomes the constructor Lua calls. The trailing 1, 1 count the
            // single static getter and setter for iCheckUpdateState registered next.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "iCheckUpdateState", _g_get_iCheckUpdateState);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "iCheckUpdateState", _s_set_iCheckUpdateState);

			

			Utils.EndClassRegister(type, L, translator);

        }



        /// <summary>
        /// Runs when Lua calls CheckAppUpdate as a constructor. The attribute lets the method be
        /// handed to native Lua as a callback in ahead-of-time builds, and returning 1 tells Lua
        /// that one value, the new object, was pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int __CreateInstance(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                // Only a stack of exactly one slot builds an object. A call with any extra
                // argument skips this branch and ends in the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)

                {
                    
                    CheckAppUpdate __cl_gen_ret = new CheckAppUpdate();

                    translator.Push(L, __cl_gen_ret);

                    return 1;

                }

            }

            catch(Exception __gen_e) {

                // luaL_error raises a Lua error, so the C# exception text reaches the Lua caller
                // instead of an exception crossing into native code.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return LuaAPI.luaL_error(L, "invalid arguments to CheckAppUpdate constructor!");

        }

        

        

        /// <summary>
        /// Slot 1 holds the object being indexed, and the field value is pushed back with a result
        /// count of 1. If slot 1 is not a usable CheckAppUpdate, the cast or the field read throws
        /// and the catch turns that into a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_noticeMsgLabel(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckAppUpdate gen_to_be_invoked = (CheckAppUpdate)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.noticeMsgLabel);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_confirmUpdateButton(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckAppUpdate gen_to_be_invoked = (CheckAppUpdate)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.confirmUpdateButton);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_exitGameButton(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckAppUpdate gen_to_be_invoked = (CheckAppUpdate)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.exitGameButton);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }

        

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_iCheckUpdateState(IntPtr L)

        {

            try {

				

                LuaAPI.xlua_pushinteger(L, CheckAppUpdate.iCheckUpdateState);

                

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }

        

        /// <summary>
        /// Slot 1 is the object and slot 2 the assigned value. GetObject converts the Lua value
        /// toward UILabel before the cast, and returning 0 tells Lua nothing was pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_noticeMsgLabel(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckAppUpdate gen_to_be_invoked = (CheckAppUpdate)translator.FastGetCSObj(L, 1);

                

                    gen_to_be_invoked.noticeMsgLabel = (UILabel)translator.GetObject(L, 2, typeof(UILabel));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_confirmUpdateButton(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckAppUpdate gen_to_be_invoked = (CheckAppUpdate)translator.FastGetCSObj(L, 1);

                

                    gen_to_be_invoked.confirmUpdateButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_exitGameButton(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CheckAppUpdate gen_to_be_invoked = (CheckAppUpdate)translator.FastGetCSObj(L, 1);

                

                    gen_to_be_invoked.exitGameButton = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_iCheckUpdateState(IntPtr L)

        {

            try {

				

                    // The static setter reads the assigned value from slot 1, unlike the instance
                    // setters, which use slot 2.
                    CheckAppUpdate.iCheckUpdateState = LuaAPI.xlua_tointeger(L, 1);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }

    }

}
