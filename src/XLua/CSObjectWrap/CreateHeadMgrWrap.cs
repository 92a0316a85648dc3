/*
 * Exposes CreateHeadMgr to Lua through xLua: a no-argument constructor, the methods pveCreateHead
 * and pvpCreateHead, and the read-write instance fields defaultSkinName, defaultSkinPrefab,
 * cameraObject and poisonSubHpHudTextPrefab. Each callback takes the CreateHeadMgr from Lua stack
 * slot 1 and reads any arguments or the assigned value from the slots after it. It then calls into
 * the object and pushes a result for methods and getters. The two method wrappers check
 * differently: pveCreateHead picks an overload by argument count and type, while pvpCreateHead
 * converts six fixed slots without checking. Every C# exception is caught and raised as a Lua
 * error carrying its text.
 */
using System;



using XLua;

using LuaAPI = XLua.LuaDLL.Lua;



namespace XLua.CSObjectWrap

{
    public class CreateHeadMgrWrap 

    {

        public static void __Register(IntPtr L)

        {

            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            System.Type type = typeof(CreateHeadMgr);

            // The counts 0, 2, 4, 4 stand for no metamethods, two methods, four getters and four
            // setters, matching the ten RegisterFunc calls that follow. Keep them in step when
            // members change.
            Utils.BeginObjectRegister(type, L, translator, 0, 2, 4, 4, -1);


            Utils.RegisterFunc(L, Utils.METHOD_IDX, "pveCreateHead", _m_pveCreateHead);

            Utils.RegisterFunc(L, Utils.METHOD_IDX, "pvpCreateHead", _m_pvpCreateHead);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "defaultSkinName", _g_get_defaultSkinName);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "defaultSkinPrefab", _g_get_defaultSkinPrefab);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "cameraObject", _g_get_cameraObject);

            Utils.RegisterFunc(L, Utils.GETTER_IDX, "poisonSubHpHudTextPrefab", _g_get_poisonSubHpHudTextPrefab);


            Utils.RegisterFunc(L, Utils.SETTER_IDX, "defaultSkinName", _s_set_defaultSkinName);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "defaultSkinPrefab", _s_set_defaultSkinPrefab);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "cameraObject", _s_set_cameraObject);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "poisonSubHpHudTextPrefab", _s_set_poisonSubHpHudTextPrefab);


            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Only the constructor goes on the class table; the trailing 0, 0 mean no static
            // getters or setters.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);

            

			

			Utils.EndClassRegister(type, L, translator);

        }



        /// <summary>
        /// Runs when Lua calls CreateHeadMgr as a constructor and pushes the one new object.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int __CreateInstance(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                // Exactly one stack slot is accepted, so any argument passed to the constructor
                // ends in the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)

                {
                    
                    CreateHeadMgr __cl_gen_ret = new CreateHeadMgr();

                    translator.Push(L, __cl_gen_ret);

                    return 1;

                }

            }

            catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return LuaAPI.luaL_error(L, "invalid arguments to CreateHeadMgr constructor!");

        }

        

        

        /// <summary>
        /// Supports two Lua-side forms of pveCreateHead: self with a boolean, or self alone, which
        /// stands for false.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _m_pveCreateHead(System.IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            

            

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

            

            

            

                int gen_param_count = LuaAPI.lua_gettop(L);

            

                // Example: obj:pveCreateHead(true) gives a count of 2 with a boolean in slot 2 and
                // calls pveCreateHead(true). obj:pveCreateHead() gives a count of 1 and takes the
                // branch below with false. obj:pveCreateHead(1) has a count of 2 but a number in
                // slot 2, so neither branch matches and the call ends in the invalid-arguments
                // error.
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN))

                {

                    bool ignoreDownload = LuaAPI.lua_toboolean(L, 2);

                    

                        UnityEngine.GameObject __cl_gen_ret = gen_to_be_invoked.pveCreateHead( ignoreDownload );

                        translator.Push(L, __cl_gen_ret);

                    

                    

                    return 1;

                }

                if(gen_param_count == 1)

                {

                    

                        UnityEngine.GameObject __cl_gen_ret = gen_to_be_invoked.pveCreateHead( false );

                        translator.Push(L, __cl_gen_ret);

                    

                    

                    return 1;

                }

                

            } catch(Exception __gen_e) {

                // Exceptions thrown by pveCreateHead itself also land here, so they reach Lua as a
                // Lua error with the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            

            return LuaAPI.luaL_error(L, "invalid arguments to CreateHeadMgr.pveCreateHead!");

        }
        
        /// <summary>
        /// Lua calls this as obj:pvpCreateHead(loadType, skinName, btSkinName, ignoreDownload,
        /// reviveCount, reviveUIPos), and slots 2 to 7 map to those parameters in that order. No
        /// argument count or type is checked, so each slot is converted as it stands, and only a
        /// throwing conversion or call produces a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _m_pvpCreateHead(System.IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

            

            

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

            

            

            {

                    int loadType = LuaAPI.xlua_tointeger(L, 2);

                    string skinName = LuaAPI.lua_tostring(L, 3);

                    string btSkinName = LuaAPI.lua_tostring(L, 4);

                    bool ignoreDownload = LuaAPI.lua_toboolean(L, 5);

                    int reviveCount = LuaAPI.xlua_tointeger(L, 6);

                    UnityEngine.Vector2 reviveUIPos;translator.Get(L, 7, out reviveUIPos);

                    

                        UnityEngine.GameObject __cl_gen_ret = gen_to_be_invoked.pvpCreateHead( loadType, skinName, btSkinName, ignoreDownload, reviveCount, reviveUIPos );

                        translator.Push(L, __cl_gen_ret);

                    

                    

                    

                    // Every path inside the try either returns 1 here or goes through the catch,
                    // so the method needs no return after it.
                    return 1;

                }

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

        }
        

        

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_defaultSkinName(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    // The string field is pushed with lua_pushstring, while the GameObject fields
                    // in the getters below go through translator.Push.
                    LuaAPI.lua_pushstring(L, gen_to_be_invoked.defaultSkinName);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_defaultSkinPrefab(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.defaultSkinPrefab);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_cameraObject(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.cameraObject);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _g_get_poisonSubHpHudTextPrefab(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    translator.Push(L, gen_to_be_invoked.poisonSubHpHudTextPrefab);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 1;

        }

        

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_defaultSkinName(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    // Slot 2 holds the assigned value, which lua_tostring converts to a C# string;
                    // setters push nothing, hence the 0 result.
                    gen_to_be_invoked.defaultSkinName = LuaAPI.lua_tostring(L, 2);

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_defaultSkinPrefab(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    // GetObject converts slot 2 toward GameObject and the cast then requires that
                    // type. Any exception from the conversion or cast becomes a Lua error in the
                    // catch.
                    gen_to_be_invoked.defaultSkinPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_cameraObject(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    gen_to_be_invoked.cameraObject = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]

        static int _s_set_poisonSubHpHudTextPrefab(IntPtr L)

        {

            try {

                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                CreateHeadMgr gen_to_be_invoked = (CreateHeadMgr)translator.FastGetCSObj(L, 1);

                

                    gen_to_be_invoked.poisonSubHpHudTextPrefab = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));

            } catch(Exception __gen_e) {

                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);

            }

            return 0;

        }

    }

}
