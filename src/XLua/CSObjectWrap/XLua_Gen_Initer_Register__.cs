/*
 * Exposes the static methods of KBEngine.Event and LogMgr to Lua through xLua, and lets C# call
 * functions held in a Lua table through the Login.ICS2LuaSetProp interface. Each wrapper's
 * __Register builds a Lua class table and binds each Lua-visible name to a callback. Each callback
 * reads its arguments by position from the Lua stack L, calls the C# method, pushes any result and
 * returns how many values it pushed. Any C# exception is turned into a Lua error. The bridge works
 * the other way round: under the environment lock it looks up a named function in its Lua table,
 * calls it with the table as self, and restores the stack height it started from.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using Login = KBEngine.Login;

namespace XLua.CSObjectWrap
{
	/// <summary>
	/// Static-only binding for KBEngine.Event. The object-side registration is empty, so Lua
	/// reaches every method through the class table, never through an instance.
	/// </summary>
	public class KBEngineEventWrap
	{
		/// <summary>
		/// Lua constructor hook for KBEngine.Event. The class table arrives as the first stack
		/// value, so a count of exactly 1 means the constructor was called with no arguments. Any
		/// other count skips the try block and reaches the invalid-arguments error at the end.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                if(__gen_param_count == 1) 
                {
                    
                        KBEngine.Event __gen_ret = new KBEngine.Event();
                        // Pushes the new C# object as userdata owned by the translator and returns
                        // 1, so Lua receives exactly one result.
                        translator.Push(L, __gen_ret);
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                // A C# exception must not unwind through native Lua frames, so it is caught here
                // and re-raised as a Lua error whose message includes the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to KBEngine.Event constructor!");
            
        }
		
		/// <summary>
		/// Each of the no-argument static wrappers that follow (clear, clearFiredEvents, pause,
		/// resume, processOutEvents, processInEvents) ignores whatever Lua passes and returns 0, so
		/// the Lua call yields no values.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_clear_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					KBEngine.Event.clear(  );
					
					
					
					return 0;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_clearFiredEvents_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					KBEngine.Event.clearFiredEvents(  );
					
					
					
					return 0;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_pause_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					KBEngine.Event.pause(  );
					
					
					
					return 0;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_resume_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					KBEngine.Event.resume(  );
					
					
					
					return 0;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		/// <summary>
		/// Returns the paused flag as a Lua boolean, the single result reported by the return value
		/// of 1.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_isPause_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					bool __gen_ret = KBEngine.Event.isPause(  );
					LuaAPI.lua_pushboolean(L, __gen_ret);
					
					
					
					return 1;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_monitor_Enter_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    // The argument is read from index 1, so Lua must call
                    // KBEngine.Event.monitor_Enter(obj) with a dot. Colon syntax would place the
                    // class table at index 1 and pass that instead.
                    object __cs_param_obj = translator.GetObject(L, 1, typeof(object));
                    
					KBEngine.Event.monitor_Enter( __cs_param_obj );
					
					
					
					return 0;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_monitor_Exit_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    // Reads the argument from index 1, the same way as monitor_Enter, so the same
                    // dot-call rule applies.
                    object __cs_param_obj = translator.GetObject(L, 1, typeof(object));
                    
					KBEngine.Event.monitor_Exit( __cs_param_obj );
					
					
					
					return 0;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_hasRegisterOut_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
                {
                    // The event name is read without a type check, unlike the three-argument
                    // deregister overloads further down, which test for nil or string first.
                    string _f = LuaAPI.lua_tostring(L, 1);
                    
					bool __gen_ret = KBEngine.Event.hasRegisterOut( _f );
					LuaAPI.lua_pushboolean(L, __gen_ret);
					
					
					
					return 1;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_hasRegisterIn_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
                {
                    string _f = LuaAPI.lua_tostring(L, 1);
                    
					bool __gen_ret = KBEngine.Event.hasRegisterIn( _f );
					LuaAPI.lua_pushboolean(L, __gen_ret);
					
					
					
					return 1;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_registerOut_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    // Arguments are positional: event name, then the object the handler belongs
                    // to, then the handler's function name. registerOut("evt", self, "onEvt")
                    // therefore maps to eventname "evt", scriptObj self and func "onEvt".
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    object _scriptObj = translator.GetObject(L, 2, typeof(object));
                    string _func = LuaAPI.lua_tostring(L, 3);
                    
					// The boolean that registerOut returns is passed back to Lua unchanged as the
					// call's single result.
					bool __gen_ret = KBEngine.Event.registerOut( _eventname, _scriptObj, _func );
					LuaAPI.lua_pushboolean(L, __gen_ret);
					
					
					
					return 1;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_registerIn_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    // Same positional layout as registerOut: event name, owning object, function
                    // name.
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    object _scriptObj = translator.GetObject(L, 2, typeof(object));
                    string _func = LuaAPI.lua_tostring(L, 3);
                    
					bool __gen_ret = KBEngine.Event.registerIn( _eventname, _scriptObj, _func );
					LuaAPI.lua_pushboolean(L, __gen_ret);
					
					
					
					return 1;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_deregisterOut_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                // Overloads are chosen by hand from the argument count and the value types. The
                // first branch whose checks pass is taken.
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // One argument selects the overload that takes only the object, for example
                // deregisterOut(self).
                if(__gen_param_count == 1&& translator.Assignable<object>(L, 1)) 
                {
                    object _scriptObj = (object)translator.GetObject(L, 1, typeof(object));
                    
                    bool __gen_ret = KBEngine.Event.deregisterOut( _scriptObj );
                    LuaAPI.lua_pushboolean(L, __gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                // Three arguments select the overload by event name and function name. Slots 1 and
                // 3 must each be nil or a Lua string. deregisterOut("evt", self, "fn") lands here,
                // while a two-argument call such as deregisterOut(self, "fn") matches neither
                // branch.
                if(__gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<object>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    object _scriptObj = (object)translator.GetObject(L, 2, typeof(object));
                    string _funcName = LuaAPI.lua_tostring(L, 3);
                    
                    bool __gen_ret = KBEngine.Event.deregisterOut( _eventname, _scriptObj, _funcName );
                    LuaAPI.lua_pushboolean(L, __gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            // Reached when no branch matched, for a wrong argument count or a slot 1 or slot 3
            // value that is neither nil nor a string.
            return LuaAPI.luaL_error(L, "invalid arguments to KBEngine.Event.deregisterOut!");
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_deregisterIn_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                // Resolves overloads exactly as deregisterOut does: one object argument, or event
                // name, object and function name with nil-or-string checks.
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                if(__gen_param_count == 1&& translator.Assignable<object>(L, 1)) 
                {
                    object _scriptObj = (object)translator.GetObject(L, 1, typeof(object));
                    
                    bool __gen_ret = KBEngine.Event.deregisterIn( _scriptObj );
                    LuaAPI.lua_pushboolean(L, __gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                if(__gen_param_count == 3&& (LuaAPI.lua_isnil(L, 1) || LuaAPI.lua_type(L, 1) == LuaTypes.LUA_TSTRING)&& translator.Assignable<object>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    object _scriptObj = (object)translator.GetObject(L, 2, typeof(object));
                    string _funcName = LuaAPI.lua_tostring(L, 3);
                    
                    bool __gen_ret = KBEngine.Event.deregisterIn( _eventname, _scriptObj, _funcName );
                    LuaAPI.lua_pushboolean(L, __gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            
            // Reached only when neither deregisterIn overload matched the count and types on the
            // stack.
            return LuaAPI.luaL_error(L, "invalid arguments to KBEngine.Event.deregisterIn!");
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_fireOut_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    // Every value from index 2 up to the top of the stack is gathered into the
                    // params array. fireOut("evt", 1, "a") gives _args of length 2, and
                    // fireOut("evt") gives no extra arguments.
                    object[] _args = translator.GetParams<object>(L, 2);
                    
					KBEngine.Event.fireOut( _eventname, _args );
					
					
					
					return 0;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_fireIn_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    // Same variadic collection as fireOut: everything after the event name becomes
                    // one element of _args.
                    object[] _args = translator.GetParams<object>(L, 2);
                    
					KBEngine.Event.fireIn( _eventname, _args );
					
					
					
					return 0;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_fireAll_xlua_st_(System.IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                {
                    string _eventname = LuaAPI.lua_tostring(L, 1);
                    // Same variadic collection as fireOut. The event name is at index 1 and the
                    // rest form _args.
                    object[] _args = translator.GetParams<object>(L, 2);
                    
					KBEngine.Event.fireAll( _eventname, _args );
					
					
					
					return 0;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_processOutEvents_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					KBEngine.Event.processOutEvents(  );
					
					
					
					return 0;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_processInEvents_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
			    {
				    
					KBEngine.Event.processInEvents(  );
					
					
					
					return 0;
			    }
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		/// <summary>
		/// Builds the Lua-side KBEngine.Event table. The object-register pair is given zero counts
		/// and null accessors, so instances expose no members. All functions are attached to the
		/// class table between BeginClassRegister and EndClassRegister.
		/// </summary>
		public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(KBEngine.Event);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the constructor. The count 19 passed here is one more than
		    // the 18 RegisterFunc calls that follow.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 19, 0, 0);
            
			// The string is the name Lua code uses, for example KBEngine.Event.clear(). CLS_IDX
			// addresses the class table left on the stack by BeginClassRegister, so these calls
			// must come before EndClassRegister.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "clear", _m_clear_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "clearFiredEvents", _m_clearFiredEvents_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "pause", _m_pause_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "resume", _m_resume_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "isPause", _m_isPause_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "monitor_Enter", _m_monitor_Enter_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "monitor_Exit", _m_monitor_Exit_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "hasRegisterOut", _m_hasRegisterOut_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "hasRegisterIn", _m_hasRegisterIn_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "registerOut", _m_registerOut_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "registerIn", _m_registerIn_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "deregisterOut", _m_deregisterOut_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "deregisterIn", _m_deregisterIn_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "fireOut", _m_fireOut_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "fireIn", _m_fireIn_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "fireAll", _m_fireAll_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "processOutEvents", _m_processOutEvents_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "processInEvents", _m_processInEvents_xlua_st_);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
	}
	/// <summary>
	/// Binding for LogMgr. Like the Event wrapper, it offers only a constructor and static
	/// functions.
	/// </summary>
	public class LogMgrWrap
	{
		/// <summary>
		/// Accepts only the class table on the stack, so a zero-argument call succeeds and anything
		/// else raises the invalid-arguments error.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int __gen_param_count = LuaAPI.lua_gettop(L);
            
                if(__gen_param_count == 1) 
                {
                    
                        LogMgr __gen_ret = new LogMgr();
                        translator.Push(L, __gen_ret);
                    return 1;
                }
                
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to LogMgr constructor!");
            
        }
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_debugInfo_xlua_st_(System.IntPtr L)
        {
		    try {
            
            
                {
                    // The message is read from index 1 without a type check and passed straight to
                    // LogMgr.debugInfo. Nothing is returned to Lua.
                    string _s = LuaAPI.lua_tostring(L, 1);
                    
					LogMgr.debugInfo( _s );
					
					
					
					return 0;
				}
				
            } catch(System.Exception e) {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        
		/// <summary>
		/// Registers the LogMgr class table with its constructor and its one static function. The
		/// count 2 given to BeginClassRegister is one more than the single RegisterFunc call.
		/// </summary>
		public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(LogMgr);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
            
			Utils.RegisterFunc(L, Utils.CLS_IDX, "debugInfo", _m_debugInfo_xlua_st_);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
	}
	
    /// <summary>
    /// Lets C# code that holds a Login.ICS2LuaSetProp call into a Lua table. Each interface method
    /// forwards to the table's function of the same name.
    /// </summary>
    public class LoginICS2LuaSetPropBridge : LuaBase, Login.ICS2LuaSetProp
    {
        /// <summary>
        /// reference identifies the Lua table in the Lua registry. LuaBase keeps it as
        /// luaReference, and the methods below push the table back with it.
        /// </summary>
        public LoginICS2LuaSetPropBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }
        /// <summary>
        /// Factory with the signature xLua uses to build this bridge from a table reference. It
        /// hides the base static member of the same name.
        /// </summary>
        public new static LuaBase __Create(int reference, LuaEnv luaenv)
         {
		    return new LoginICS2LuaSetPropBridge(reference, luaenv);
		 }
		 
		
		
		public int setCommonProp(object entity, object propName, object propNew, object propOld)
        {
		
		    // The environment lock serialises every use of the shared Lua state, so the pushes and
		    // pops below cannot interleave with other C# callers.
		    lock (luaEnv.luaEnvLock)
		    {
                var L = luaEnv.L;
                // The error handler is pushed first. oldTop is its stack slot, which is why pcall
                // uses it as the message handler, the result is read at oldTop + 1, and oldTop - 1
                // restores the original height.
                int oldTop = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                // Pushes the table, then the key. The protected get reads table[key] with the
                // table at -2, and a non-zero status means the lookup itself raised a Lua error.
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "setCommonProp");
                if (0 != LuaAPI.xlua_pgettable(L, -2))
				{
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
				}
                
                // A missing or non-function entry is turned into a C# exception carrying this
                // message, instead of a failing call on a nil value.
                if (!LuaAPI.lua_isfunction(L, -1))
                {
                    LuaAPI.xlua_pushasciistring(L, "no such function setCommonProp");
					luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                
                // The stack is table, function. Copying the table gives table, function, table,
                // and removing slot -3 leaves function, table, so the table becomes the self
                // argument.
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_remove(L, -3);
                translator.PushAny(L, entity);
                translator.PushAny(L, propName);
                translator.PushAny(L, propNew);
                translator.PushAny(L, propOld);
                
                
                // Five arguments (self plus entity, propName, propNew and propOld) and one
                // expected result. A Lua error is routed through the handler at oldTop and
                // rethrown as a C# exception.
                int __gen_error = LuaAPI.lua_pcall(L, 5, 1, oldTop);
                if (__gen_error != 0) 
				    luaEnv.ThrowExceptionFromError(oldTop - 1);
				
				
                // The single result sits just above the error handler and is read as an integer
                // without a type check.
                int __gen_ret = LuaAPI.xlua_tointeger(L, oldTop + 1);
                
                // Pops the result and the error handler, so the Lua stack ends at the height it
                // had before the call.
                LuaAPI.lua_settop(L, oldTop - 1);
                
                
                return __gen_ret;
            }
        }
        /// <summary>
        /// Same call sequence as setCommonProp, but with two string arguments and no result.
        /// </summary>
        public void onPublicAvatarRPC(string callName, string data)
        {
		
		    lock (luaEnv.luaEnvLock)
		    {
                var L = luaEnv.L;
                // oldTop again marks the error handler's slot and is used for the message handler
                // and the final stack restore.
                int oldTop = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "onPublicAvatarRPC");
                if (0 != LuaAPI.xlua_pgettable(L, -2))
				{
                    luaEnv.ThrowExceptionFromError(oldTop - 1);
				}
                
                if (!LuaAPI.lua_isfunction(L, -1))
                {
                    LuaAPI.xlua_pushasciistring(L, "no such function onPublicAvatarRPC");
					luaEnv.ThrowExceptionFromError(oldTop - 1);
                }
                
                // Reorders function and table so the table is passed as self, as in setCommonProp.
                LuaAPI.lua_pushvalue(L, -2);
                LuaAPI.lua_remove(L, -3);
                LuaAPI.lua_pushstring(L, callName);
                LuaAPI.lua_pushstring(L, data);
                
                
                // Three arguments (self, callName, data) and zero results, so nothing is read back
                // after the call.
                int __gen_error = LuaAPI.lua_pcall(L, 3, 0, oldTop);
                if (__gen_error != 0) 
				    luaEnv.ThrowExceptionFromError(oldTop - 1);
				
				
                
                
                // Removes the error handler, returning the stack to its height before this method
                // ran.
                LuaAPI.lua_settop(L, oldTop - 1);
            }
        }
    }
}
