// Stand-in for xLua (XLua.Utils registration helpers), written only from how the generated wraps call it.
// Stack contract: after BeginObjectRegister the top is [meta, methods, getters, setters];
// after BeginClassRegister it is [class, class-meta, static getters, static setters]; End* pops them.
using System;
using System.Collections.Generic;
using KeraLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public static class Utils
    {
        public const int CLS_IDX = -4, METHOD_IDX = -3, GETTER_IDX = -2, SETTER_IDX = -1;

        static readonly List<Delegate> keepAlive = new List<Delegate>(); // native code holds these pointers

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta, int methods, int getters, int setters, int typeId = -1)
        {
            var l = LuaAPI.S(L);
            l.NewTable(); l.CreateTable(0, methods); l.CreateTable(0, getters); l.CreateTable(0, setters);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type baseType, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            var l = LuaAPI.S(L);
            l.PushCopy(-4);
            int meta = l.Ref(LuaRegistry.Index);
            CallHelper(l, translator, translator.env.rMkMeta, 4);
            translator.metas[type] = meta;
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int clsFieldCount, int staticGetterCount, int staticSetterCount)
        {
            var l = LuaAPI.S(L);
            l.CreateTable(0, clsFieldCount); l.NewTable();
            if (creator != null) { LuaAPI.Str(l, "__call"); PushFunction(L, creator); l.RawSet(-3); }
            l.CreateTable(0, staticGetterCount); l.CreateTable(0, staticSetterCount);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            var l = LuaAPI.S(L);
            l.PushCopy(-4);
            int cls = l.Ref(LuaRegistry.Index);
            CallHelper(l, translator, translator.env.rMkCls, 4);
            translator.classes[type] = cls;
        }

        // idx is relative to the top as left by Begin*Register (CLS_IDX .. SETTER_IDX)
        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            var l = LuaAPI.S(L);
            idx = l.AbsIndex(idx);
            LuaAPI.Str(l, name);
            PushFunction(L, func);
            l.RawSet(idx);
        }

        // Pushes func wrapped in the Lua closure that turns a luaL_error sentinel return into error(); exceptions are caught first.
        internal static void PushFunction(IntPtr L, lua_CSFunction func)
        {
            var l = LuaAPI.S(L);
            LuaFunction f = L2 => { try { return func(L2); } catch (Exception e) { return ObjectTranslator.Fail(L2, e); } };
            lock (keepAlive) keepAlive.Add(f);
            var tr = ObjectTranslatorPool.Instance.Find(L);
            l.RawGetInteger(LuaRegistry.Index, tr.env.rWrap);
            l.PushCFunction(f);
            if (l.PCall(1, 1, 0) != LuaStatus.OK) throw Error(l);
        }

        static void CallHelper(KeraLua.Lua l, ObjectTranslator translator, int helper, int nargs)
        {
            l.RawGetInteger(LuaRegistry.Index, helper);
            l.Insert(-nargs - 1);
            if (l.PCall(nargs, 0, 0) != LuaStatus.OK) throw Error(l);
        }

        static Exception Error(KeraLua.Lua l) { var e = new LuaException(LuaAPI.lua_tostring(l.Handle, -1)); l.Pop(1); return e; }
    }
}
