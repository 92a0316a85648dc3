// Stand-in for xLua (LuaBase, LuaTable, DelegateBridgeBase, interface proxies), written only from how the project's code calls it.
using System;
using System.Reflection;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaBase : IDisposable
    {
        protected int luaReference;
        protected LuaEnv luaEnv;
        bool disposed;

        public LuaBase(int reference, LuaEnv luaenv) { luaReference = reference; luaEnv = luaenv; }

        internal int Ref => luaReference;
        internal LuaEnv Env => luaEnv;

        // Never touches Lua from the finalizer thread: the ref is queued and released later under luaEnvLock.
        ~LuaBase() { if (!disposed && luaEnv != null) luaEnv.unrefs.Enqueue(luaReference); }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            GC.SuppressFinalize(this);
            if (luaEnv == null) return;
            lock (luaEnv.luaEnvLock) if (!luaEnv.disposed) luaEnv.lua.Unref(LuaRegistry.Index, luaReference);
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

        // t[key] (honours __index) converted to T; an interface T gives a generated bridge or a runtime proxy, nil gives null.
        public T Get<T>(string key)
        {
            lock (luaEnv.luaEnvLock)
            {
                luaEnv.Drain();
                var L = luaEnv.L;
                int top = LuaAPI.lua_gettop(L);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.lua_pushstring(L, key);
                if (LuaAPI.xlua_pgettable(L, -2) != 0) luaEnv.ThrowExceptionFromError(top);
                try { return (T)luaEnv.translator.GetObject(L, -1, typeof(T)); }
                finally { LuaAPI.lua_settop(L, top); }
            }
        }

        public void Set<TKey, TValue>(TKey key, TValue value) => Call(luaEnv.rSet, key, value);

        public void SetMetaTable(LuaTable metaTable) => Call(luaEnv.rSetMt, metaTable, null);

        void Call(int helper, object a, object b)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                int top = LuaAPI.lua_gettop(L);
                LuaAPI.lua_getref(L, helper);
                LuaAPI.lua_getref(L, luaReference);
                luaEnv.translator.PushAny(L, a);
                luaEnv.translator.PushAny(L, b);
                if (LuaAPI.lua_pcall(L, 3, 0, 0) != 0) luaEnv.ThrowExceptionFromError(top);
            }
        }
    }

    public abstract class DelegateBridgeBase : LuaBase
    {
        protected int errorFuncRef;
        protected DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv) { errorFuncRef = luaenv.errorFuncRef; }
        public virtual Delegate GetDelegateByType(Type type) => null;
    }

    // Runtime implementation of a [CSharpCallLua] interface that has no generated bridge; same calling convention as the bridges.
    public class LuaInterfaceProxy : DispatchProxy
    {
        internal LuaTable table;

        protected override object Invoke(MethodInfo m, object[] args)
        {
            var env = table.Env;
            lock (env.luaEnvLock)
            {
                var L = env.L;
                int oldTop = LuaAPI.load_error_func(L, env.errorFuncRef);
                try
                {
                    LuaAPI.lua_getref(L, table.Ref);
                    LuaAPI.xlua_pushasciistring(L, m.Name);
                    if (LuaAPI.xlua_pgettable(L, -2) != 0) env.ThrowExceptionFromError(oldTop - 1);
                    if (!LuaAPI.lua_isfunction(L, -1))
                    {
                        LuaAPI.xlua_pushasciistring(L, "no such function " + m.Name);
                        env.ThrowExceptionFromError(oldTop - 1);
                    }
                    LuaAPI.lua_pushvalue(L, -2);
                    LuaAPI.lua_remove(L, -3);
                    int n = args == null ? 0 : args.Length;
                    for (int i = 0; i < n; i++) env.translator.PushAny(L, args[i]);
                    bool isVoid = m.ReturnType == typeof(void);
                    if (LuaAPI.lua_pcall(L, n + 1, isVoid ? 0 : 1, oldTop) != 0) env.ThrowExceptionFromError(oldTop - 1);
                    return isVoid ? null : env.translator.GetObject(L, oldTop + 1, m.ReturnType);
                }
                finally { LuaAPI.lua_settop(L, oldTop - 1); }
            }
        }
    }
}
