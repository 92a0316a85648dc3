// Stand-in for xLua (enums and marker attributes), written only from how the project's code calls it.
using System;

namespace XLua
{
    public enum LuaTypes { LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3, LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8 }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }

    public class CSharpCallLuaAttribute : Attribute { }

    public enum GenFlag { No = 0 }
    public class LuaCallCSharpAttribute : Attribute { public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { } }

    public enum HotfixFlag { Stateless = 0 }
    public class HotfixAttribute : Attribute { public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless) { } }
}
