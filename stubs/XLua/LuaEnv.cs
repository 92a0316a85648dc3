// Stand-in for xLua (XLua.LuaEnv), written only from how the project's code calls it; backed by KeraLua 1.4.11.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using KeraLua;
using KLua = KeraLua.Lua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaException : Exception { public LuaException(string message) : base(message) { } }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        public IntPtr L;
        public IntPtr rawL;
        public object luaEnvLock = new object();
        public int errorFuncRef;
        public ObjectTranslator translator;

        internal KLua lua;
        internal int rWrap, rMkMeta, rMkCls, rGet, rSet, rSetMt, rCache;
        internal bool disposed;
        internal readonly List<CustomLoader> loaders = new List<CustomLoader>();
        internal readonly ConcurrentQueue<int> unrefs = new ConcurrentQueue<int>(); // filled by finalizers, drained under the lock

        // Run once per state. Every C# function reaches Lua through wrap(): a sentinel first result becomes error(msg).
        const string Boot = @"
local SENT, cs = ...
local error, rawequal, rawset, select, setmetatable, type, tostring = error, rawequal, rawset, select, setmetatable, type, tostring
local function chk(...) if rawequal((...), SENT) then error((select(2, ...)), 2) end return ... end
local function wrap(f) return function(...) return chk(f(...)) end end
local gc, tostr, eq, resolve = wrap(cs.gc), wrap(cs.tostr), wrap(cs.eq), wrap(cs.resolve)
local h = { wrap = wrap, cache = setmetatable({}, { __mode = 'v' }) }
function h.errh(e) return debug.traceback(tostring(e), 2) end
function h.get(t, k) return t[k] end
function h.set(t, k, v) t[k] = v end
function h.setmt(t, m) setmetatable(t, m) end
local function nowrite(k) error('no writable member ' .. tostring(k), 3) end
function h.mkmeta(meta, M, G, S)
  meta.__index = function(o, k)
    local v = M[k]; if v ~= nil then return v end
    v = G[k]; if v then return v(o) end
  end
  meta.__newindex = function(o, k, v) local s = S[k]; if s then return s(o, v) end; nowrite(k) end
  meta.__gc, meta.__tostring, meta.__eq = gc, tostr, eq
end
function h.mkcls(cls, cm, G, S)
  cm.__index = function(t, k) local g = G[k]; if g then return g() end end
  cm.__newindex = function(t, k, v) local s = S[k]; if s then return s(v) end; nowrite(k) end
  setmetatable(cls, cm)
end
local function ns(path)
  return setmetatable({}, { __index = function(t, k)
    if type(k) ~= 'string' then return nil end
    local p = path and (path .. '.' .. k) or k
    local v = resolve(p)
    if v == nil then v = ns(p) end
    rawset(t, k, v); return v
  end })
end
CS = ns(nil)
table.insert(package.searchers, 2, wrap(cs.search))
return h";

        public LuaEnv()
        {
            lua = new KLua(true);
            rawL = L = lua.Handle;
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(L, translator);
            if (lua.LoadBuffer(Encoding.UTF8.GetBytes(Boot), "=xlua_boot") != LuaStatus.OK) ThrowExceptionFromError(0);
            lua.PushLightUserData(LuaAPI.Sentinel);
            lua.NewTable();
            foreach (var kv in ObjectTranslator.Callbacks) { LuaAPI.Str(lua, kv.Key); lua.PushCFunction(kv.Value); lua.RawSet(-3); }
            if (lua.PCall(2, 1, 0) != LuaStatus.OK) ThrowExceptionFromError(0);
            int R(string k) { LuaAPI.Str(lua, k); lua.RawGet(-2); return lua.Ref(LuaRegistry.Index); }
            errorFuncRef = R("errh"); rWrap = R("wrap"); rMkMeta = R("mkmeta"); rMkCls = R("mkcls");
            rGet = R("get"); rSet = R("set"); rSetMt = R("setmt"); rCache = R("cache");
            lua.Pop(1);
        }

        // Reads the error on top, restores the top to oldTop and always throws.
        public void ThrowExceptionFromError(int oldTop)
        {
            string msg = LuaAPI.lua_tostring(L, -1) ?? ("(error object is a " + lua.TypeName(-1) + " value)");
            lua.SetTop(oldTop);
            throw new LuaException(msg);
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            lock (luaEnvLock)
            {
                Drain();
                int top = lua.GetTop();
                try
                {
                    int eh = LuaAPI.load_error_func(L, errorFuncRef);
                    if (lua.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != LuaStatus.OK) ThrowExceptionFromError(top);
                    if (env != null) { lua.RawGetInteger(LuaRegistry.Index, env.Ref); if (lua.SetUpValue(-2, 1) == null) lua.Pop(1); }
                    if (lua.PCall(0, -1, eh) != LuaStatus.OK) ThrowExceptionFromError(top);
                    var r = new object[lua.GetTop() - eh];
                    for (int i = 0; i < r.Length; i++) r[i] = translator.GetObject(L, eh + 1 + i, typeof(object));
                    return r;
                }
                finally { lua.SetTop(top); }
            }
        }

        public LuaTable Global
        {
            // Each read takes a new registry reference and wraps it in a new LuaTable, where xLua
            // hands back the one global table the env already holds.
            get { lock (luaEnvLock) { lua.RawGetInteger(LuaRegistry.Index, (long)LuaRegistryIndex.Globals); return new LuaTable(lua.Ref(LuaRegistry.Index), this); } }
        }

        public LuaTable NewTable() { lock (luaEnvLock) { lua.NewTable(); return new LuaTable(lua.Ref(LuaRegistry.Index), this); } }

        public void AddLoader(CustomLoader loader) { lock (luaEnvLock) loaders.Add(loader); }

        internal void Drain() { while (unrefs.TryDequeue(out int r)) if (!disposed) lua.Unref(LuaRegistry.Index, r); }

        public void Dispose()
        {
            lock (luaEnvLock)
            {
                if (disposed) return;
                lua.Close();
                disposed = true;
                ObjectTranslatorPool.Instance.Remove(L);
            }
        }

        // package.searchers entry: tries the custom loaders in the order added; null means "not found".
        internal static int Search(IntPtr L)
        {
            try
            {
                var l = LuaAPI.S(L);
                var env = ObjectTranslatorPool.Instance.Find(L).env;
                string name = LuaAPI.lua_tostring(L, 1);
                foreach (var loader in env.loaders.ToArray())
                {
                    string path = name;
                    byte[] code = loader(ref path);
                    if (code == null) continue;
                    if (l.LoadBuffer(code, "@" + path) != LuaStatus.OK)
                        return LuaAPI.luaL_error(L, "error loading module '" + name + "' from custom loader (" + path + "):\n\t" + LuaAPI.lua_tostring(L, -1));
                    LuaAPI.Str(l, path);
                    return 2;
                }
                LuaAPI.Str(l, "no custom loader found '" + name + "'");
                return 1;
            }
            catch (Exception e) { return ObjectTranslator.Fail(L, e); }
        }
    }
}
