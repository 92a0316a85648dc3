/*
 * Exposes the JsonNetwork class to Lua scripts through xLua. __Register fills two Lua tables: an
 * instance table with eleven method callbacks, and a class table with a constructor, the static
 * get_instance and ToMap, and a getter and setter for the static _instance field. Every callback
 * follows the same pattern. It finds the ObjectTranslator for the Lua state, reads its arguments
 * from the Lua stack (for instance methods, the receiver sits at index 1), calls the matching
 * JsonNetwork member and pushes any result. It returns the count of values pushed, and any C#
 * exception is turned into a Lua error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LitJson;
using XLua;


namespace XLua.CSObjectWrap{
    public class JsonNetworkWrap 
	{
		public JsonNetworkWrap()
		{
        }
		
		/// <summary>
		/// Registers JsonNetwork's methods and static members in the Lua state L. The Begin and End
		/// calls must bracket their RegisterFunc calls, because each RegisterFunc writes into a
		/// table found at a fixed negative stack index relative to the tables Begin pushed. The 11
		/// passed to BeginObjectRegister matches the eleven method registrations that follow.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(JsonNetwork);
			Utils.BeginObjectRegister(type, L, translator, 0, 11, 0, 0, -1);
			
			// Index -3 is the instance method table, so Lua reaches these callbacks through an
			// object, as in obj:regist_id().
			Utils.RegisterFunc(L, -3, "regist_id", _m_regist_id);
			Utils.RegisterFunc(L, -3, "update_user_name", _m_update_user_name);
			Utils.RegisterFunc(L, -3, "update_user_data", _m_update_user_data);
			Utils.RegisterFunc(L, -3, "get_my_rank_data", _m_get_my_rank_data);
			Utils.RegisterFunc(L, -3, "get_all_rank_data", _m_get_all_rank_data);
			Utils.RegisterFunc(L, -3, "get_rank_data", _m_get_rank_data);
			Utils.RegisterFunc(L, -3, "get_name_data", _m_get_name_data);
			Utils.RegisterFunc(L, -3, "WWWPost", _m_WWWPost);
			Utils.RegisterFunc(L, -3, "convertJsonDataToDic", _m_convertJsonDataToDic);
			Utils.RegisterFunc(L, -3, "process_ret_data", _m_process_ret_data);
			Utils.RegisterFunc(L, -3, "testWWWPost", _m_testWWWPost);
			
			// No extra metamethods or indexers are passed, so only the methods registered above
			// are added to the instance tables.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

			// __CreateInstance becomes the handler when Lua calls the class table itself.
			Utils.BeginClassRegister(type, L, __CreateInstance, 3, 1, 1);
			// Index -4 is the class's static function table, so Lua calls these on the class, as
			// in JsonNetwork.get_instance().
			Utils.RegisterFunc(L, -4, "get_instance", _m_get_instance_xlua_st_);
			Utils.RegisterFunc(L, -4, "ToMap", _m_ToMap_xlua_st_);
			// Index -2 holds field getters and -1 holds field setters, so reading and writing
			// JsonNetwork._instance from Lua goes through the two callbacks below.
			Utils.RegisterFunc(L, -2, "_instance", _g_get__instance);
            Utils.RegisterFunc(L, -1, "_instance", _s_set__instance);
            Utils.EndClassRegister(type, L, translator);
        }
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
		{
		    // Construction succeeds only when the stack holds exactly one value, the class table
		    // itself, as in a Lua call of JsonNetwork() with no arguments. With any extra argument
		    // the branch is skipped and the error below is raised.
		    try 
			{
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    if(LuaDLL.Lua.lua_gettop(L) == 1)
			    {
				    JsonNetwork obj = new JsonNetwork();
				    translator.Push(L, obj);
				    return 1;
			    }
			}
			catch(Exception e)
			{
                // luaL_error raises a Lua error and does not return normally, so the C# exception
                // text, including its stack trace, reaches the Lua caller as the error message.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
			}
            
		    return LuaDLL.Lua.luaL_error(L, "invalid arguments to JsonNetwork constructor!");
        }

		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_get_instance_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    {
				    
				        // Static call, so nothing is read from the stack. The returned object is
				        // pushed as one Lua value, which may be nil if get_instance returns null.
				        JsonNetwork __cl_gen_ret = JsonNetwork.get_instance();
				        translator.Push(L, __cl_gen_ret);
				    
				    
				    
				    return 1;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_regist_id(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Index 1 is the receiver. FastGetCSObj turns that Lua value back into the C#
			    // object, and the cast fails with an exception if the value is some other type,
			    // which the catch below reports to Lua.
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
				    
				    __cl_gen_to_be_invoked.regist_id(  );
				    
				    
				    
				    // Returning 0 tells Lua that the call yields no values.
				    return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_update_user_name(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
				    
				    __cl_gen_to_be_invoked.update_user_name(  );
				    
				    
				    
				    return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_update_user_data(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
                // Arguments start at index 2 because index 1 is the receiver.
                string _name = LuaDLL.Lua.lua_tostring(L, 2);
                // xlua_tointeger yields a 64-bit value, and the cast keeps only the low 32 bits in
                // the default unchecked context. For example, 4294967297 arrives as 1.
                int _score = (int)LuaDLL.Lua.xlua_tointeger(L, 3);
                
                __cl_gen_to_be_invoked.update_user_data( _name, _score );
                
                
                
                return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_get_my_rank_data(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
				    
				    __cl_gen_to_be_invoked.get_my_rank_data(  );
				    
				    
				    
				    return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_get_all_rank_data(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
				    
				    __cl_gen_to_be_invoked.get_all_rank_data(  );
				    
				    
				    
				    return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_get_rank_data(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
                string _name = LuaDLL.Lua.lua_tostring(L, 2);
                
                __cl_gen_to_be_invoked.get_rank_data( _name );
                
                
                
                return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_get_name_data(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
				    
				    __cl_gen_to_be_invoked.get_name_data(  );
				    
				    
				    
				    return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_WWWPost(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
                // GetObject converts stack slot 2 into a Dictionary<string, object>, and the cast
                // throws if the conversion gives some other type.
                System.Collections.Generic.Dictionary<string, object> _postData = (System.Collections.Generic.Dictionary<string, object>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, object>));
                
                    
                        // Only the enumerator is created and handed to Lua here. Its body runs
                        // when whoever holds it steps through it.
                        System.Collections.IEnumerator __cl_gen_ret = __cl_gen_to_be_invoked.WWWPost( _postData );
                        // PushAny chooses how to push from the runtime type, so Lua receives the
                        // enumerator object itself.
                        translator.PushAny(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_convertJsonDataToDic(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
                // Stack slot 2 must convert to a LitJson JsonData.
                LitJson.JsonData _jsonData = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
                
                    
                        // The declared return type is object, so PushAny pushes whatever concrete
                        // type convertJsonDataToDic produced.
                        object __cl_gen_ret = __cl_gen_to_be_invoked.convertJsonDataToDic( _jsonData );
                        translator.PushAny(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_process_ret_data(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
                // Requesting typeof(object) accepts any Lua value, converted to whatever C# form
                // the translator picks for it.
                object _ret_data = (object)translator.GetObject(L, 2, typeof(object));
                
                __cl_gen_to_be_invoked.process_ret_data( _ret_data );
                
                
                
                return 0;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_testWWWPost(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    JsonNetwork __cl_gen_to_be_invoked = (JsonNetwork)translator.FastGetCSObj(L, 1);
            
			    {
				    
				        // As with WWWPost, the enumerator is returned to Lua rather than iterated
				        // here.
				        System.Collections.IEnumerator __cl_gen_ret = __cl_gen_to_be_invoked.testWWWPost(  );
				        translator.PushAny(L, __cl_gen_ret);
				    
				    
				    
				    return 1;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_ToMap_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    {
                // Static method with no receiver, so its single argument sits at index 1, not 2.
                object _data = (object)translator.GetObject(L, 1, typeof(object));
                
                    
                        System.Collections.Generic.Dictionary<string, object> __cl_gen_ret = JsonNetwork.ToMap( _data );
                        // Push (rather than PushAny) is used because the result's static type, a
                        // Dictionary<string, object>, is already known.
                        translator.Push(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
			    }
            } 
		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            
        }
        
		
		
		
		
		    
		/// <summary>
		/// Getter for the static _instance field. It pushes the field's current value, so a Lua
		/// read sees any later assignment made from either side.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get__instance(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, JsonNetwork._instance);
            } 		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            // The return is outside the try, so the value counts as one result only when the push
            // did not throw.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set__instance(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Setter callbacks get the assigned value at index 1. The cast throws when the Lua
				// value is not a JsonNetwork, and the exception is raised in Lua as an error.
				JsonNetwork.@_instance = (JsonNetwork)translator.GetObject(L, 1, typeof(JsonNetwork));
            } 		    
		    catch(Exception __gen_e) {
		        return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
		    }
            // A setter leaves no values on the Lua stack.
            return 0;
        }
		
	}
}
