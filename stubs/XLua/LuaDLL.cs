// Stand-in for xLua (XLua.LuaDLL), written only from how the project's code calls it; backed by KeraLua 1.4.11.
// No function here ever raises a Lua error natively (a longjmp across managed frames kills the process on Linux):
// luaL_error returns a sentinel + message that the Lua-side wrapper of every C# function turns into error().
using System;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;
using KeraLua;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        internal static readonly IntPtr Sentinel = Marshal.AllocHGlobal(1); // unique light userdata
        internal static KLua S(IntPtr L) => KLua.FromIntPtr(L);
        internal static void Str(KLua l, string s) { if (s == null) l.PushNil(); else l.PushBuffer(Encoding.UTF8.GetBytes(s)); }

        public static int lua_gettop(IntPtr L) => S(L).GetTop();
        public static void lua_settop(IntPtr L, int idx) => S(L).SetTop(idx);
        public static void lua_pushvalue(IntPtr L, int idx) => S(L).PushCopy(idx);
        public static void lua_remove(IntPtr L, int idx) => S(L).Remove(idx);
        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc) => (int)S(L).PCall(nArgs, nResults, errfunc);
        public static void lua_getref(IntPtr L, int reference) => S(L).RawGetInteger(LuaRegistry.Index, reference);
        // Pushes the error handler; returns its stack index (the new top).
        public static int load_error_func(IntPtr L, int reference) { var l = S(L); l.RawGetInteger(LuaRegistry.Index, reference); return l.GetTop(); }

        // Key on top is replaced by t[key] (metamethods honoured) through a pcall; 0 = ok, else the error is on top.
        public static int xlua_pgettable(IntPtr L, int idx)
        {
            var l = S(L); idx = l.AbsIndex(idx);
            var tr = ObjectTranslatorPool.Instance.Find(L);
            l.RawGetInteger(LuaRegistry.Index, tr.env.rGet); l.PushCopy(idx); l.PushCopy(-3);
            int r = (int)l.PCall(2, 1, 0);
            l.Remove(-2);
            return r;
        }

        public static int luaL_error(IntPtr L, string msg) { var l = S(L); l.PushLightUserData(Sentinel); Str(l, msg); return 2; }

        public static void xlua_pushinteger(IntPtr L, int n) => S(L).PushInteger(n);
        public static int xlua_tointeger(IntPtr L, int idx) => (int)S(L).ToInteger(idx);
        public static void lua_pushnumber(IntPtr L, double n) => S(L).PushNumber(n);
        public static double lua_tonumber(IntPtr L, int idx) => S(L).ToNumber(idx);
        public static void lua_pushboolean(IntPtr L, bool b) => S(L).PushBoolean(b);
        public static bool lua_toboolean(IntPtr L, int idx) => S(L).ToBoolean(idx);
        public static void lua_pushstring(IntPtr L, string s) => Str(S(L), s);
        public static void xlua_pushasciistring(IntPtr L, string s) => Str(S(L), s);

        // string or number (as its string form, without changing the stack slot); anything else gives null
        public static string lua_tostring(IntPtr L, int idx)
        {
            var l = S(L);
            switch (l.Type(idx))
            {
                case LuaType.String: return Encoding.UTF8.GetString(l.ToBuffer(idx, false));
                case LuaType.Number: l.PushCopy(idx); var b = l.ToBuffer(-1, false); l.Pop(1); return Encoding.UTF8.GetString(b);
                default: return null;
            }
        }

        public static void lua_pushuint64(IntPtr L, ulong n) => S(L).PushInteger(unchecked((long)n));
        public static ulong lua_touint64(IntPtr L, int idx) => unchecked((ulong)S(L).ToInteger(idx));
        public static LuaTypes lua_type(IntPtr L, int idx) => (LuaTypes)(int)S(L).Type(idx);
        public static bool lua_isnil(IntPtr L, int idx) => S(L).IsNil(idx);
        public static bool lua_isfunction(IntPtr L, int idx) => S(L).IsFunction(idx);
    }
}
