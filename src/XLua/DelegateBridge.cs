/*
 * Lets C# code call a Lua function held by reference, in two ways. The numbered bridge methods
 * each wrap one call signature: under the environment lock they push an error handler, the
 * function and the converted arguments, run a protected call, take any single result from the slot
 * the function occupied, and reset the stack to where it began. GetDelegateByType hands out some
 * of these methods as typed delegates. The session methods split one call into steps:
 * InvokeSessionStart takes the lock and records the stack top, InParam or InParams push arguments,
 * and Invoke runs the call. InvokeSessionEndWithResult, OutParam and InvokeSessionEnd then read
 * results, restore the stack and release the lock.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    /// <summary>
    /// Each instance wraps one Lua function through luaReference and luaEnv, which the base class
    /// holds. Every bridge method and every session therefore calls that same function.
    /// </summary>
    public class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Starts as an empty array rather than null, so code that reads its Length before anything
        /// is stored gets 0 instead of a NullReferenceException.
        /// </summary>
        internal static DelegateBridge[] DelegateBridgeList = new DelegateBridge[0];

        /// <summary>
        /// False until the static constructor below has run. The runtime runs that constructor
        /// before the class is first used, so any code that can see a DelegateBridge reads true.
        /// </summary>
        public static bool Gen_Flag = false;
        /// <summary>
        /// Runs once per application domain, before the first static member access or instance
        /// creation. It is the only place in this class that sets Gen_Flag.
        /// </summary>
        static DelegateBridge()
        {
            Gen_Flag = true;
        }

	    /// <summary>
	    /// Stack height recorded by InvokeSessionStart for the session that is currently open.
	    /// Invoke, the result readers and InvokeSessionEnd all compute their slots from it: the
	    /// handler sits at _oldTop + 1, the function at _oldTop + 2, and after the call the results
	    /// start at _oldTop + 2.
	    /// </summary>
	    private int _oldTop;
	    /// <summary>
	    /// Keeps the _oldTop of each outer session while an inner session on the same thread is
	    /// open. Every InvokeSessionStart pushes exactly once and every InvokeSessionEnd pops
	    /// exactly once, so starts and ends must pair up strictly. An extra End would pop an empty
	    /// stack and throw.
	    /// </summary>
	    private Stack<int> _stack = new Stack<int>();

        /// <summary>
        /// Only passes the reference and environment to the base class. The instance keeps no other
        /// state until a session starts.
        /// </summary>
        public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        
        
        /// <summary>
        /// Calls the function with one argument of any type and discards whatever it returns.
        /// GetDelegateByType wraps this method as Action&lt;object&gt;.
        /// </summary>
        public void __Gen_Delegate_Imp0(object p0)
        {
            


            // luaEnvLock is the same object that InvokeSessionStart enters through Monitor.Enter.
            // A bridge call on another thread therefore waits until any open session ends, and the
            // stack pushes of the two never interleave.
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                // load_error_func pushes the handler registered under errorFuncRef. errFunc is
                // used as that handler's stack index, and errFunc - 1 is taken as the height
                // before the push. Example: a stack of height 3 puts the handler at 4, so errFunc
                // is 4.
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    // The function must be pushed directly after the handler so it lands at
                    // errFunc + 1. The arguments follow it, which is the layout lua_pcall expects
                    // with the function below its arguments. Continuing the example, the function
                    // goes to 5 and p0 to 6.
                    LuaAPI.lua_getref(L, luaReference);
                    // p0 has static type object, so PushAny converts it according to what it
                    // actually is at run time.
                    translator.PushAny(L, p0);
                

                // The arguments: one argument sits above the function, no results are kept, and
                // errFunc names the handler that runs if the Lua code raises an error. On success
                // the function and its argument are popped, leaving the handler at errFunc as the
                // top.
                var err = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                // On a nonzero status, control goes to ThrowExceptionFromError with the height
                // from before this call began, and the settop below is not reached along that
                // path.
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                // Cuts the stack back to errFunc - 1, which removes the handler and anything left
                // above it. In the example this returns the height to 3, as on entry. Without it,
                // every call would leave at least one slot behind.
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Passes a GameObject through the typed Push overload rather than PushAny.
        /// GetDelegateByType uses this one method for two distinct delegate types.
        /// </summary>
        public void __Gen_Delegate_Imp1(UnityEngine.GameObject p0)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.Push(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two arguments, a GameObject and a bool. The bool goes straight to lua_pushboolean, so
        /// the pcall count is 2 and the handler stays at errFunc.
        /// </summary>
        public void __Gen_Delegate_Imp2(UnityEngine.GameObject p0, System.Boolean p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.Push(L, p0);
                        
                    LuaAPI.lua_pushboolean(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The float p1 is widened to double by lua_pushnumber, so Lua receives a number. Two
        /// arguments are passed and no result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp3(UnityEngine.GameObject p0, System.Single p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.Push(L, p0);
                        
                    LuaAPI.lua_pushnumber(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The Vector2 goes through the translator's dedicated PushUnityEngineVector2 rather than
        /// the general object path. The argument count of 2 must match the two pushes after the
        /// function.
        /// </summary>
        public void __Gen_Delegate_Imp4(UnityEngine.GameObject p0, UnityEngine.Vector2 p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.Push(L, p0);
                        
                    translator.PushUnityEngineVector2(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Both GameObjects use the typed Push overload. They must be pushed in parameter order,
        /// because Lua receives them positionally as its first and second arguments.
        /// </summary>
        public void __Gen_Delegate_Imp5(UnityEngine.GameObject p0, UnityEngine.GameObject p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.Push(L, p0);
                        
                    translator.Push(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The KeyCode enum value goes through translator.Push, the same entry used for the
        /// GameObject, so the translator picks the overload by static type.
        /// </summary>
        public void __Gen_Delegate_Imp6(UnityEngine.GameObject p0, UnityEngine.KeyCode p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.Push(L, p0);
                        
                    translator.Push(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Takes no arguments, so nothing needs converting and the translator is never fetched.
        /// Only the handler and the function are pushed, and pcall runs with 0 arguments and 0
        /// results.
        /// </summary>
        public void __Gen_Delegate_Imp7()
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The string goes directly to lua_pushstring without the translator. One argument is
        /// passed, and any return value is dropped because the result count is 0.
        /// </summary>
        public void __Gen_Delegate_Imp8(System.String p0)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                        
                    LuaAPI.lua_pushstring(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The double goes to lua_pushnumber unchanged. As in the other no-result bridges, the
        /// stack ends exactly as tall as it was on entry.
        /// </summary>
        public void __Gen_Delegate_Imp9(System.Double p0)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                        
                    LuaAPI.lua_pushnumber(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Returns one value converted to IEnumerator. If the call fails, the return statement is
        /// never reached.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp10(object p0)
        {
            
            // Declared outside the lock so the value can be read from the stack, the stack cut
            // back, and then the value handed out.
            System.Collections.IEnumerator __gen_ret = default(System.Collections.IEnumerator);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                // Asks for exactly one result. Lua replaces the function and its argument with
                // that result, so it lands at errFunc + 1, where the function was. If the Lua
                // function returns nothing, that slot holds nil; if it returns several values, the
                // extra ones are dropped.
                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                // The result must be read before the settop below, because that settop removes the
                // slot at errFunc + 1. GetObject is given the target type, and its result is then
                // cast.
                __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two arguments of any type, each passed through PushAny, in the order p0 then p1. No
        /// result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp11(object p0, object p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The ushort in the middle is widened to int and pushed with xlua_pushinteger. The three
        /// pushes after the function must agree with the count of 3 in pcall.
        /// </summary>
        public void __Gen_Delegate_Imp12(object p0, ushort p1, object p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    translator.PushAny(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object followed by a bool. The bool takes the direct lua_pushboolean path, and no
        /// result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp13(object p0, System.Boolean p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushboolean(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and a ushort. The ushort is widened to int for xlua_pushinteger, so every
        /// ushort value fits.
        /// </summary>
        public void __Gen_Delegate_Imp14(object p0, ushort p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Three arguments, all pushed with PushAny, and the pcall count of 3 covers them.
        /// </summary>
        public void __Gen_Delegate_Imp15(object p0, object p1, object p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    translator.PushAny(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Four arguments: the ulong goes through lua_pushuint64 and the int through
        /// xlua_pushinteger. Example: a stack at height h puts the handler at h + 1, the function
        /// at h + 2 and the arguments from h + 3 to h + 6.
        /// </summary>
        public void __Gen_Delegate_Imp16(object p0, ulong p1, int p2, object p3)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushuint64(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                        
                    translator.PushAny(L, p3);
                

                var err = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The byte second argument is widened to int for xlua_pushinteger. The two trailing
        /// objects use PushAny, giving 4 arguments in total.
        /// </summary>
        public void __Gen_Delegate_Imp17(object p0, byte p1, object p2, object p3)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    translator.PushAny(L, p2);
                        
                    translator.PushAny(L, p3);
                

                var err = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object, a ulong through lua_pushuint64 and another object, giving 3 arguments and 0
        /// results.
        /// </summary>
        public void __Gen_Delegate_Imp18(object p0, ulong p1, object p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushuint64(L, p1);
                        
                    translator.PushAny(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Reads its single result with lua_touint64 from errFunc + 1. That read is done before
        /// settop discards the slot.
        /// </summary>
        public System.UInt64 __Gen_Delegate_Imp19(object p0)
        {
            
            System.UInt64 __gen_ret = default(System.UInt64);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_touint64(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Five arguments, all passed through PushAny. If the count in pcall were lower than the
        /// number pushed, the function would be taken from the wrong slot.
        /// </summary>
        public void __Gen_Delegate_Imp20(object p0, object p1, object p2, object p3, object p4)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    translator.PushAny(L, p2);
                    translator.PushAny(L, p3);
                    translator.PushAny(L, p4);
                

                var err = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Four arguments, all passed through PushAny, and no result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp21(object p0, object p1, object p2, object p3)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    translator.PushAny(L, p2);
                    translator.PushAny(L, p3);
                

                var err = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The Lua number comes back as a double from lua_tonumber and is narrowed to float, which
        /// can lose precision. Under the Lua C API, a result that is not convertible to a number,
        /// nil included, reads as 0.
        /// </summary>
        public System.Single __Gen_Delegate_Imp22(object p0)
        {
            
            System.Single __gen_ret = default(System.Single);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects and then an int, pushed in that order, so the int is Lua's third argument.
        /// </summary>
        public void __Gen_Delegate_Imp23(object p0, object p1, int p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Passes an object and an int, then reads one integer result with xlua_tointeger from
        /// errFunc + 1.
        /// </summary>
        public System.Int32 __Gen_Delegate_Imp24(object p0, System.Int32 p1)
        {
            
            System.Int32 __gen_ret = default(System.Int32);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// One argument and one result. The result is converted with GetObject to the declared
        /// GameObject type and then cast.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp25(object p0)
        {
            
            UnityEngine.GameObject __gen_ret = default(UnityEngine.GameObject);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and a float. The float reaches Lua as a double through lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp26(object p0, System.Single p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushnumber(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and a bool go in, and one GameObject comes back, read from errFunc + 1 before
        /// the stack is cut.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp27(object p0, System.Boolean p1)
        {
            
            UnityEngine.GameObject __gen_ret = default(UnityEngine.GameObject);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushboolean(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Seven arguments, the most of any bridge here, mixing PushAny, xlua_pushinteger,
        /// lua_pushboolean and PushUnityEngineVector2. Example: a stack at height 2 gives the
        /// handler slot 3, the function slot 4 and the arguments 5 to 11. After the call, the one
        /// result sits at 4, which is errFunc + 1.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp28(object p0, System.Int32 p1, object p2, object p3, System.Boolean p4, System.Int32 p5, UnityEngine.Vector2 p6)
        {
            
            UnityEngine.GameObject __gen_ret = default(UnityEngine.GameObject);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    translator.PushAny(L, p2);
                        
                    translator.PushAny(L, p3);
                        
                    LuaAPI.lua_pushboolean(L, p4);
                        
                    LuaAPI.xlua_pushinteger(L, p5);
                        
                    translator.PushUnityEngineVector2(L, p6);
                

                var err = LuaAPI.lua_pcall(L, 7, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Reads its result with lua_toboolean, which follows Lua truth. nil and false give false,
        /// and every other value, including 0 and the empty string, gives true.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp29(object p0)
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two Vector2 values follow the object through the dedicated push, and the float result is
        /// narrowed from the double returned by lua_tonumber.
        /// </summary>
        public System.Single __Gen_Delegate_Imp30(object p0, UnityEngine.Vector2 p1, UnityEngine.Vector2 p2)
        {
            
            System.Single __gen_ret = default(System.Single);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushUnityEngineVector2(L, p1);
                        
                    translator.PushUnityEngineVector2(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// A struct result is read through translator.Get with an out parameter instead of
        /// GetObject and a cast. __gen_ret starts as the default Vector2 and is filled from errFunc
        /// + 1.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp31(object p0)
        {
            
            UnityEngine.Vector2 __gen_ret = default(UnityEngine.Vector2);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object followed by two bools. Three arguments are passed and nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp32(object p0, System.Boolean p1, System.Boolean p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushboolean(L, p1);
                        
                    LuaAPI.lua_pushboolean(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object, an int and a bool, each pushed through the path that fits its type.
        /// </summary>
        public void __Gen_Delegate_Imp33(object p0, System.Int32 p1, System.Boolean p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    LuaAPI.lua_pushboolean(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and an int. No result is kept, so the stack returns to its height at entry.
        /// </summary>
        public void __Gen_Delegate_Imp34(object p0, System.Int32 p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Six arguments with a bool result. The pcall counts of 6 arguments and 1 result must
        /// match the pushes and the single read at errFunc + 1.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp35(object p0, System.Int32 p1, System.Int32 p2, object p3, object p4, System.Boolean p5)
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                        
                    translator.PushAny(L, p3);
                        
                    translator.PushAny(L, p4);
                        
                    LuaAPI.lua_pushboolean(L, p5);
                

                var err = LuaAPI.lua_pcall(L, 6, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Five arguments, with the bool in fourth position pushed directly. All the others use
        /// PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp36(object p0, object p1, object p2, System.Boolean p3, object p4)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                        
                    translator.PushAny(L, p2);
                        
                    LuaAPI.lua_pushboolean(L, p3);
                        
                    translator.PushAny(L, p4);
                

                var err = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and two ints, with the bool result read through lua_toboolean.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp37(object p0, System.Int32 p1, System.Int32 p2)
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects go in, and the result is read with lua_tostring before the settop removes
        /// it.
        /// </summary>
        public System.String __Gen_Delegate_Imp38(object p0, object p1)
        {
            
            System.String __gen_ret = default(System.String);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Takes one int and pushes it directly, so the translator is not fetched.
        /// </summary>
        public void __Gen_Delegate_Imp39(System.Int32 p0)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                        
                    LuaAPI.xlua_pushinteger(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// One argument, with a Sprite result converted by GetObject and then cast.
        /// </summary>
        public UnityEngine.Sprite __Gen_Delegate_Imp40(object p0)
        {
            
            UnityEngine.Sprite __gen_ret = default(UnityEngine.Sprite);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (UnityEngine.Sprite)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Sprite));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects and a float. The float is widened to double by lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp41(object p0, object p1, System.Single p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                        
                    LuaAPI.lua_pushnumber(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and an int go in, and the bool result is read with lua_toboolean.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp42(object p0, System.Int32 p1)
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// The int argument needs no translator, but the translator is still fetched, because
        /// reading the Vector2 result goes through translator.Get.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp43(System.Int32 p0)
        {
            
            UnityEngine.Vector2 __gen_ret = default(UnityEngine.Vector2);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                        
                    LuaAPI.xlua_pushinteger(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments. The translator is fetched only to convert the single result to the
        /// declared return type.
        /// </summary>
        public GameConfig __Gen_Delegate_Imp44()
        {
            
            GameConfig __gen_ret = default(GameConfig);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (GameConfig)translator.GetObject(L, errFunc + 1, typeof(GameConfig));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments, and the result is read into a Vector2 through translator.Get at errFunc +
        /// 1.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp45()
        {
            
            UnityEngine.Vector2 __gen_ret = default(UnityEngine.Vector2);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments and an integer result, so the translator is never fetched.
        /// </summary>
        public System.Int32 __Gen_Delegate_Imp46()
        {
            
            System.Int32 __gen_ret = default(System.Int32);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments. Lua truth applies to the result, so a missing return value, which is nil,
        /// reads as false.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp47()
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments and a string result, read with lua_tostring.
        /// </summary>
        public System.String __Gen_Delegate_Imp48()
        {
            
            System.String __gen_ret = default(System.String);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// One object in and one integer out, read with xlua_tointeger.
        /// </summary>
        public System.Int32 __Gen_Delegate_Imp49(object p0)
        {
            
            System.Int32 __gen_ret = default(System.Int32);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// One object in and a string result out, read before the stack is restored.
        /// </summary>
        public System.String __Gen_Delegate_Imp50(object p0)
        {
            
            System.String __gen_ret = default(System.String);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments, with one result converted to the declared return type through GetObject.
        /// </summary>
        public JsonNetwork __Gen_Delegate_Imp51()
        {
            
            JsonNetwork __gen_ret = default(JsonNetwork);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                

                var err = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (JsonNetwork)translator.GetObject(L, errFunc + 1, typeof(JsonNetwork));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects in, with an IEnumerator result produced the same way as in the one-argument
        /// IEnumerator bridge.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp52(object p0, object p1)
        {
            
            System.Collections.IEnumerator __gen_ret = default(System.Collections.IEnumerator);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// GetObject is asked for System.Object, so the converted value is returned without a
        /// further cast.
        /// </summary>
        public System.Object __Gen_Delegate_Imp53(object p0, object p1)
        {
            
            System.Object __gen_ret = default(System.Object);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = translator.GetObject(L, errFunc + 1, typeof(System.Object));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// The single result is converted to a string-keyed Dictionary by GetObject and then cast
        /// to that type.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.String,System.Object> __Gen_Delegate_Imp54(object p0)
        {
            
            System.Collections.Generic.Dictionary<System.String,System.Object> __gen_ret = default(System.Collections.Generic.Dictionary<System.String,System.Object>);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (System.Collections.Generic.Dictionary<System.String,System.Object>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.Dictionary<System.String,System.Object>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// One object in, with the result converted and cast to the interface type named in the
        /// signature.
        /// </summary>
        public Name.IuserGameData __Gen_Delegate_Imp55(object p0)
        {
            
            Name.IuserGameData __gen_ret = default(Name.IuserGameData);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (Name.IuserGameData)translator.GetObject(L, errFunc + 1, typeof(Name.IuserGameData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects in and one GameObject out.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp56(object p0, object p1)
        {
            
            UnityEngine.GameObject __gen_ret = default(UnityEngine.GameObject);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Three objects through PushAny, then a LogType enum through the typed Push overload,
        /// giving 4 arguments.
        /// </summary>
        public void __Gen_Delegate_Imp57(object p0, object p1, object p2, UnityEngine.LogType p3)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                    translator.PushAny(L, p1);
                    translator.PushAny(L, p2);
                        
                    translator.Push(L, p3);
                

                var err = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object, a byte widened to int, and another object, with no result.
        /// </summary>
        public void __Gen_Delegate_Imp58(object p0, byte p1, object p2)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    translator.PushAny(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and a ulong pushed with lua_pushuint64.
        /// </summary>
        public void __Gen_Delegate_Imp59(object p0, ulong p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushuint64(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and a byte, which reaches Lua as an integer.
        /// </summary>
        public void __Gen_Delegate_Imp60(object p0, byte p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object followed by four floats, each widened to double. The five pushes after the
        /// function match the count of 5.
        /// </summary>
        public void __Gen_Delegate_Imp61(object p0, System.Single p1, System.Single p2, System.Single p3, System.Single p4)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushnumber(L, p1);
                        
                    LuaAPI.lua_pushnumber(L, p2);
                        
                    LuaAPI.lua_pushnumber(L, p3);
                        
                    LuaAPI.lua_pushnumber(L, p4);
                

                var err = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object followed by four doubles passed unchanged, giving 5 arguments and 0 results.
        /// </summary>
        public void __Gen_Delegate_Imp62(object p0, System.Double p1, System.Double p2, System.Double p3, System.Double p4)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.lua_pushnumber(L, p1);
                        
                    LuaAPI.lua_pushnumber(L, p2);
                        
                    LuaAPI.lua_pushnumber(L, p3);
                        
                    LuaAPI.lua_pushnumber(L, p4);
                

                var err = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object, two ints, then two more objects, in exactly that positional order.
        /// </summary>
        public void __Gen_Delegate_Imp63(object p0, System.Int32 p1, System.Int32 p2, object p3, object p4)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                        
                    translator.PushAny(L, p3);
                        
                    translator.PushAny(L, p4);
                

                var err = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two objects, an int and an object. The int is the only argument that bypasses PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp64(object p0, object p1, int p2, object p3)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                        
                    translator.PushAny(L, p3);
                

                var err = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object followed by four ints through xlua_pushinteger.
        /// </summary>
        public void __Gen_Delegate_Imp65(object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3, System.Int32 p4)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                        
                    LuaAPI.xlua_pushinteger(L, p2);
                        
                    LuaAPI.xlua_pushinteger(L, p3);
                        
                    LuaAPI.xlua_pushinteger(L, p4);
                

                var err = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and an int in, with one result converted to the declared return type and cast.
        /// </summary>
        public KBEngine.Skill __Gen_Delegate_Imp66(object p0, System.Int32 p1)
        {
            
            KBEngine.Skill __gen_ret = default(KBEngine.Skill);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    LuaAPI.xlua_pushinteger(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                __gen_ret = (KBEngine.Skill)translator.GetObject(L, errFunc + 1, typeof(KBEngine.Skill));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Three objects in, with a bool result under Lua truth.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp67(object p0, object p1, object p2)
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                        
                    translator.PushAny(L, p2);
                

                var err = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects in, with a bool result read from errFunc + 1.
        /// </summary>
        public System.Boolean __Gen_Delegate_Imp68(object p0, object p1)
        {
            
            System.Boolean __gen_ret = default(System.Boolean);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushAny(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                    __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// The result is read into a Vector3 through translator.Get, the same out-parameter path
        /// the Vector2 results use.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp69(object p0)
        {
            
            UnityEngine.Vector3 __gen_ret = default(UnityEngine.Vector3);

            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                

                var err = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and a Vector3 sent through PushUnityEngineVector3, with no result.
        /// </summary>
        public void __Gen_Delegate_Imp70(object p0, UnityEngine.Vector3 p1)
        {
            


            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                var translator = luaEnv.translator;

                
                    LuaAPI.lua_getref(L, luaReference);
                    translator.PushAny(L, p0);
                        
                    translator.PushUnityEngineVector3(L, p1);
                

                var err = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (err != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);

                
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Compares the requested type against each listed delegate type in turn, by exact Type
        /// equality, and returns a new delegate over the matching bridge method of this instance. A
        /// type that is not listed, or that merely has the same signature, falls through to null.
        /// </summary>
        public override Delegate GetDelegateByType(Type type)
        {
            if (type == typeof(Action<object>))
                return new Action<object>(__Gen_Delegate_Imp0);
						
			        // This delegate type and the next one both wrap the same GameObject bridge, so
			        // either one calls the Lua function with a single GameObject.
			        if (type == typeof(CSModelTest.SelfVoidDelegate))
                return new CSModelTest.SelfVoidDelegate(__Gen_Delegate_Imp1);
						
			        if (type == typeof(UIEventListener.VoidDelegate))
                return new UIEventListener.VoidDelegate(__Gen_Delegate_Imp1);
						
			        if (type == typeof(UIEventListener.BoolDelegate))
                return new UIEventListener.BoolDelegate(__Gen_Delegate_Imp2);
						
			        if (type == typeof(UIEventListener.FloatDelegate))
                return new UIEventListener.FloatDelegate(__Gen_Delegate_Imp3);
						
			        if (type == typeof(UIEventListener.VectorDelegate))
                return new UIEventListener.VectorDelegate(__Gen_Delegate_Imp4);
						
			        if (type == typeof(UIEventListener.ObjectDelegate))
                return new UIEventListener.ObjectDelegate(__Gen_Delegate_Imp5);
						
			        if (type == typeof(UIEventListener.KeyCodeDelegate))
                return new UIEventListener.KeyCodeDelegate(__Gen_Delegate_Imp6);
						
			        // From here on, the delegates are plain System.Action forms: no argument, a
			        // string, and a double.
			        if (type == typeof(System.Action))
                return new System.Action(__Gen_Delegate_Imp7);
						
			        if (type == typeof(System.Action<string>))
                return new System.Action<string>(__Gen_Delegate_Imp8);
						
			        if (type == typeof(System.Action<double>))
                return new System.Action<double>(__Gen_Delegate_Imp9);
						
			
            return null;
        }
        
	    /// <summary>
	    /// Opens a call session. The lock it takes is held until InvokeSessionEnd, so the same
	    /// thread must call InvokeSessionEnd exactly once, directly or through a method that ends
	    /// the session. Monitor is reentrant, so a session may open inside another session on the
	    /// same thread.
	    /// </summary>
	    public void InvokeSessionStart()
		{
            System.Threading.Monitor.Enter(luaEnv.luaEnvLock);
			var L = luaEnv.L;
			// Saves the outer session's height before overwriting it. The first session saves the
			// field's initial value, 0.
			_stack.Push(_oldTop);
			// Recorded before anything is pushed. Example: with a top of 3, the handler goes to 4
			// and the function to 5.
			_oldTop = LuaAPI.lua_gettop(L);
			LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
			// After this line the function sits at _oldTop + 2. That is where Invoke expects it,
			// and where the results appear after the call.
			LuaAPI.lua_getref(L, luaReference);
		}
        
	    /// <summary>
	    /// Runs the call set up by InvokeSessionStart and the pushed parameters. On success it
	    /// leaves nRet results on the stack for OutParam or InvokeSessionEndWithResult, and the
	    /// session stays open.
	    /// </summary>
	    public void Invoke(int nRet)
		{
			// The argument count is the stack height minus _oldTop, minus the handler and the
			// function. Example: with _oldTop 3 and two parameters pushed, the top is 7 and 7 - 3
			// - 2 = 2 arguments. Passing -1 as nRet keeps all results, as lua_pcall allows.
			int error = LuaAPI.lua_pcall(luaEnv.L, LuaAPI.lua_gettop(luaEnv.L) - _oldTop - 2, nRet, _oldTop + 1);
            if (error != 0)
			{
				// Copied first because InvokeSessionEnd pops _stack into _oldTop, which would
				// replace the value this session needs for its error report.
				var temp = _oldTop;
				InvokeSessionEnd();
				luaEnv.ThrowExceptionFromError(temp);
			}
		}
        /// <summary>
        /// Drops everything this session pushed by cutting the stack back to _oldTop, then restores
        /// the outer session's height, then releases the lock. The release must come last, because
        /// the lock must cover the stack changes.
        /// </summary>
        public void InvokeSessionEnd()
		{
			LuaAPI.lua_settop(luaEnv.L, _oldTop);
			_oldTop = _stack.Pop();
            System.Threading.Monitor.Exit(luaEnv.luaEnvLock);
		}	
		
		
		/// <summary>
		/// Reads the first result at _oldTop + 2 as TResult and closes the session in every
		/// outcome. Afterwards the caller must not call InvokeSessionEnd again.
		/// </summary>
		public TResult InvokeSessionEndWithResult<TResult>()
		{
			
			// Needs at least one value above the function's slot. Example: with _oldTop 3, the top
			// must be at least 5.
			if (LuaAPI.lua_gettop(luaEnv.L) < _oldTop + 2)
			{
				InvokeSessionEnd();
				throw new System.InvalidOperationException("no result!");
			}
			
            try
			{
				TResult __gen_ret;
				// translator.Get picks the conversion for TResult. Should it throw, the finally
				// block below still restores the stack and releases the lock.
				luaEnv.translator.Get(luaEnv.L, _oldTop + 2, out __gen_ret);
				return __gen_ret;
			}
			finally
			{
				InvokeSessionEnd();
			}
		}

	    /// <summary>
	    /// Pushes one argument, chosen by the static type T, onto the open session. On failure the
	    /// session is closed before the exception propagates, so the caller must not end it again.
	    /// </summary>
	    public void InParam<T>(T p)
		{
			try
			{
				luaEnv.translator.PushByType(luaEnv.L, p);
			}
			catch(System.Exception e)
			{
				// Ending the session here throws away the handler, the function and any arguments
				// already pushed, and releases the lock.
				InvokeSessionEnd();
				throw e;
			}
		}

	    /// <summary>
	    /// Pushes each element as a separate argument, so Invoke counts every one of them. An empty
	    /// array pushes nothing.
	    /// </summary>
	    public void InParams<T>(T[] ps)
		{
			try
			{
				// A null array fails on ps.Length inside the try block. The catch below therefore
				// closes the session for that case too.
				for(int i = 0; i < ps.Length; i++)
				{
					luaEnv.translator.PushByType(luaEnv.L, ps[i]);
				}
			}
			catch(System.Exception e)
			{
				// The arguments pushed before the failing element are dropped along with the rest
				// of the session's stack.
				InvokeSessionEnd();
				throw e;
			}
		}

		/// <summary>
		/// pos is zero-based from the first result: pos 0 reads _oldTop + 2, and pos 1 reads
		/// _oldTop + 3. On success the session stays open, so several results can be read before
		/// InvokeSessionEnd.
		/// </summary>
		public void OutParam<TResult>(int pos, out TResult ret)
		{
			// Example: with _oldTop 3 and pos 1, the top must be at least 6. Otherwise the session
			// is ended and the read is refused.
			if (LuaAPI.lua_gettop(luaEnv.L) < _oldTop + 2 + pos)
			{
				InvokeSessionEnd();
				throw new System.InvalidOperationException("no result in " + pos);
			}
			try
			{
				// A conversion failure goes to the catch below, which ends the session. Only on
				// success does the caller still owe an InvokeSessionEnd call.
				luaEnv.translator.Get(luaEnv.L, _oldTop + 2 + pos, out ret);
			}
			catch(System.Exception e)
			{
				InvokeSessionEnd();
                throw e;
			}
		}
    }
}
