// Stand-in for xLua (ObjectTranslator, ObjectTranslatorPool), written only from how the project's code calls it; backed by KeraLua 1.4.11.
// C# objects live in Lua as full userdata keyed by their address in `live`; freed from the userdata's __gc.
// Types get their members from their generated XLua.CSObjectWrap.<FullNameWithoutDots>Wrap; other objects only pass through Lua.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> map = new Dictionary<IntPtr, ObjectTranslator>();
        internal void Add(IntPtr L, ObjectTranslator t) { lock (map) map[L] = t; }
        internal void Remove(IntPtr L) { lock (map) map.Remove(L); }

        // Any coroutine thread maps to the translator of its main state.
        public ObjectTranslator Find(IntPtr L)
        {
            lock (map) if (map.TryGetValue(L, out var t)) return t;
            var l = LuaAPI.S(L);
            l.RawGetInteger(LuaRegistry.Index, (long)LuaRegistryIndex.MainThread);
            IntPtr main = l.ToPointer(-1);
            l.Pop(1);
            lock (map) return map.TryGetValue(main, out var t) ? t : null;
        }
    }

    public class ObjectTranslator
    {
        internal readonly LuaEnv env;
        readonly Dictionary<IntPtr, object> live = new Dictionary<IntPtr, object>();
        readonly Dictionary<object, IntPtr> reverse = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        internal readonly Dictionary<Type, int> metas = new Dictionary<Type, int>(), classes = new Dictionary<Type, int>();

        internal ObjectTranslator(LuaEnv env) { this.env = env; }

        public void Push(IntPtr L, object o) => PushAny(L, o);
        public void PushByType<T>(IntPtr L, T o) => PushAny(L, o);
        public void PushUnityEngineVector2(IntPtr L, UnityEngine.Vector2 v) => PushAny(L, v);
        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 v) => PushAny(L, v);

        public void PushAny(IntPtr L, object o)
        {
            var l = LuaAPI.S(L);
            switch (o)
            {
                case null: l.PushNil(); return;
                case string s: LuaAPI.Str(l, s); return;
                case bool b: l.PushBoolean(b); return;
                case LuaBase lb: l.RawGetInteger(LuaRegistry.Index, lb.Ref); return;
                // Enums become plain Lua integers in this stub, while xLua pushes an enum value as
                // a userdata object.
                case Enum e: l.PushInteger(Convert.ToInt64(e, CultureInfo.InvariantCulture)); return;
                case float _: case double _: case decimal _: l.PushNumber(Convert.ToDouble(o, CultureInfo.InvariantCulture)); return;
                case ulong u: l.PushInteger(unchecked((long)u)); return;
                case IConvertible c when o.GetType().IsPrimitive: l.PushInteger(c.ToInt64(CultureInfo.InvariantCulture)); return;
            }
            var t = o.GetType();
            int meta = Meta(L, t);
            bool byRef = !t.IsValueType;
            if (byRef && reverse.TryGetValue(o, out IntPtr p))
            {   // same object -> same userdata while Lua still holds it
                l.RawGetInteger(LuaRegistry.Index, env.rCache); l.PushLightUserData(p); l.RawGet(-2);
                if (l.Type(-1) == LuaType.UserData) { l.Remove(-2); return; }
                l.Pop(2);
            }
            p = l.NewUserData(IntPtr.Size);
            l.RawGetInteger(LuaRegistry.Index, meta);
            l.SetMetaTable(-2);
            live[p] = o;
            if (!byRef) return;
            reverse[o] = p;
            l.RawGetInteger(LuaRegistry.Index, env.rCache); l.PushLightUserData(p); l.PushCopy(-3); l.RawSet(-3); l.Pop(1);
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            var l = LuaAPI.S(L);
            return l.Type(idx) == LuaType.UserData && live.TryGetValue(l.ToUserData(idx), out var o) ? o : null;
        }

        public void Get<T>(IntPtr L, int idx, out T v) => v = (T)GetObject(L, idx, typeof(T));

        public T[] GetParams<T>(IntPtr L, int startIdx)
        {
            var r = new T[Math.Max(0, LuaAPI.lua_gettop(L) - startIdx + 1)];
            for (int i = 0; i < r.Length; i++) r[i] = (T)GetObject(L, startIdx + i, typeof(T));
            return r;
        }

        public bool Assignable<T>(IntPtr L, int idx) => Fits(L, idx, typeof(T));

        public object GetObject(IntPtr L, int idx, Type type)
        {
            var l = LuaAPI.S(L);
            if (type.IsByRef) type = type.GetElementType();
            var nt = Nullable.GetUnderlyingType(type) ?? type;
            switch (l.Type(idx))
            {
                case LuaType.None:
                case LuaType.Nil: return type.IsValueType && nt == type ? Activator.CreateInstance(type) : null;
                case LuaType.Boolean: return Conv(l.ToBoolean(idx), nt);
                case LuaType.String: return Conv(LuaAPI.lua_tostring(L, idx), nt);
                case LuaType.Number:
                    if (nt == typeof(string)) return LuaAPI.lua_tostring(L, idx);
                    bool isInt = l.IsInteger(idx);
                    long n = isInt ? l.ToInteger(idx) : (long)Math.Truncate(l.ToNumber(idx));
                    if (nt == typeof(object)) return isInt ? (n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n) : l.ToNumber(idx);
                    if (nt.IsEnum) return Enum.ToObject(nt, n);
                    if (nt == typeof(ulong)) return unchecked((ulong)n);
                    if (nt == typeof(float) || nt == typeof(double) || nt == typeof(decimal)) return Conv(l.ToNumber(idx), nt);
                    return Conv(n, nt);
                case LuaType.UserData: return FastGetCSObj(L, idx);
                case LuaType.Table:
                    if (nt.IsGenericType && nt.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var et = nt.GetGenericArguments()[0];
                        var list = (IList)Activator.CreateInstance(nt);
                        int a = l.AbsIndex(idx), len = l.RawLen(a);
                        for (int i = 1; i <= len; i++) { l.RawGetInteger(a, i); try { list.Add(GetObject(L, -1, et)); } finally { l.Pop(1); } }
                        return list;
                    }
                    if (nt.IsInterface) return CreateInterface(L, idx, nt);
                    l.PushCopy(idx);
                    var lt = new LuaTable(l.Ref(LuaRegistry.Index), env);
                    // Here a table converts only to List<T>, an interface or LuaTable, and
                    // anything else throws; xLua can also fill arrays, dictionaries and other
                    // classes from a table.
                    return nt.IsInstanceOfType(lt) ? lt : throw new InvalidCastException("cannot convert a Lua table to " + nt);
                default: return null;
            }
        }

        static object Conv(object v, Type t) => t.IsInstanceOfType(v) ? v : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);

        bool Fits(IntPtr L, int idx, Type t)
        {
            var l = LuaAPI.S(L);
            if (t.IsByRef) t = t.GetElementType();
            var nt = Nullable.GetUnderlyingType(t) ?? t;
            if (nt == typeof(object)) return true;
            switch (l.Type(idx))
            {
                case LuaType.None:
                case LuaType.Nil: return !t.IsValueType || nt != t;
                case LuaType.Number: return (nt.IsPrimitive && nt != typeof(bool)) || nt.IsEnum || nt == typeof(decimal);
                case LuaType.String: return nt == typeof(string);
                case LuaType.Boolean: return nt == typeof(bool);
                case LuaType.UserData: return nt.IsInstanceOfType(FastGetCSObj(L, idx));
                case LuaType.Table: return nt.IsInterface || nt.IsAssignableFrom(typeof(LuaTable)) || (nt.IsGenericType && nt.GetGenericTypeDefinition() == typeof(List<>));
                default: return false;
            }
        }

        // Interface from a Lua value: generated XLua.CSObjectWrap.<Outer><Interface>Bridge if present, else a DispatchProxy.
        object CreateInterface(IntPtr L, int idx, Type itf)
        {
            var l = LuaAPI.S(L);
            l.PushCopy(idx);
            int r = l.Ref(LuaRegistry.Index);
            var b = FindType("XLua.CSObjectWrap." + itf.DeclaringType?.Name + itf.Name + "Bridge") ?? FindType("XLua.CSObjectWrap." + Clean(itf) + "Bridge");
            var create = b != null && itf.IsAssignableFrom(b) ? b.GetMethod("__Create", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(int), typeof(LuaEnv) }, null) : null;
            if (create != null) return create.Invoke(null, new object[] { r, env });
            var p = DispatchProxy.Create(itf, typeof(LuaInterfaceProxy));
            ((LuaInterfaceProxy)p).table = new LuaTable(r, env);
            return p;
        }

        static string Clean(Type t) => t.FullName?.Replace(".", "").Replace("+", "");

        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '`', '[', ',', '&', '*' }) >= 0) return null;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = a.GetType(name, false);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>
        /// Only a generated wrap gives a type members in Lua in this stub, so a type without one
        /// shows no methods or properties; xLua reaches such types by reflection.
        /// </summary>
        static MethodInfo Wrap(Type t) => FindType("XLua.CSObjectWrap." + Clean(t) + "Wrap")?.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);

        int Meta(IntPtr L, Type t) { Register(L, t); return metas[t]; }

        internal void PushClass(IntPtr L, Type t) { Register(L, t); LuaAPI.lua_getref(L, classes[t]); }

        // First use of a type: run its generated __Register; a type with no wrap only gets a bare object metatable.
        void Register(IntPtr L, Type t)
        {
            if (metas.ContainsKey(t)) return;
            int top = LuaAPI.lua_gettop(L);
            try
            {
                var reg = Wrap(t);
                if (reg != null) reg.Invoke(null, new object[] { L });
                if (!metas.ContainsKey(t))
                {
                    Utils.BeginObjectRegister(t, L, this, 0, 0, 0, 0);
                    Utils.EndObjectRegister(t, L, this, null, null, null, null, null);
                }
            }
            catch (TargetInvocationException e) when (e.InnerException != null) { LuaAPI.lua_settop(L, top); throw e.InnerException; }
            catch { LuaAPI.lua_settop(L, top); throw; }
        }

        internal static int Fail(IntPtr L, Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return LuaAPI.luaL_error(L, "c# exception:" + e);
        }

        // ---- C# functions handed to Lua by LuaEnv's boot chunk (each wrapped there; none may throw or raise) ----
        internal static readonly Dictionary<string, LuaFunction> Callbacks = new Dictionary<string, LuaFunction>
        {
            ["gc"] = L => Guard(L, (tr, l) => { var u = l.ToUserData(1); if (tr.live.Remove(u, out var o) && tr.reverse.TryGetValue(o, out var p) && p == u) tr.reverse.Remove(o); return 0; }),
            ["tostr"] = L => Guard(L, (tr, l) => { LuaAPI.Str(l, tr.FastGetCSObj(L, 1)?.ToString() ?? "null"); return 1; }),
            ["eq"] = L => Guard(L, (tr, l) => { l.PushBoolean(Equals(tr.FastGetCSObj(L, 1), tr.FastGetCSObj(L, 2))); return 1; }),
            ["resolve"] = L => Guard(L, (tr, l) => { var t = FindType(LuaAPI.lua_tostring(L, 1)); if (t == null || Wrap(t) == null) l.PushNil(); else tr.PushClass(L, t); return 1; }),
            ["search"] = LuaEnv.Search,
        };

        static int Guard(IntPtr L, Func<ObjectTranslator, KeraLua.Lua, int> f)
        {
            try { return f(ObjectTranslatorPool.Instance.Find(L), LuaAPI.S(L)); }
            catch (Exception e) { return Fail(L, e); }
        }
    }
}
