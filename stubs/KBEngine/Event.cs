// Stand-in for the KBEngine client plugin's Event: named events between the game ("out") and the network side ("in").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace KBEngine
{
    public class Event
    {
        class Handler { public object obj; public string funcname; public MethodInfo method; }
        class Fired { public string name; public object[] args; }

        static readonly Dictionary<string, List<Handler>> outs = new Dictionary<string, List<Handler>>();
        static readonly Dictionary<string, List<Handler>> ins = new Dictionary<string, List<Handler>>();
        /// <summary>
        /// These queues are not locked, so firing and processing must happen on one thread, whereas
        /// the plugin guards its queues so that a network thread can handle in-events.
        /// </summary>
        static List<Fired> firedOuts = new List<Fired>();
        static List<Fired> firedIns = new List<Fired>();
        static bool paused;

        public static bool registerOut(string eventname, object obj, string funcname) => register(outs, eventname, obj, funcname);
        public static bool registerIn(string eventname, object obj, string funcname) => register(ins, eventname, obj, funcname);
        public static bool deregisterOut(object obj) => deregister(outs, null, obj, null);
        public static bool deregisterOut(string eventname, object obj, string funcname) => deregister(outs, eventname, obj, funcname);
        public static bool deregisterIn(object obj) => deregister(ins, null, obj, null);
        public static bool deregisterIn(string eventname, object obj, string funcname) => deregister(ins, eventname, obj, funcname);
        public static bool hasRegisterOut(string eventname) => outs.TryGetValue(eventname ?? "", out var l) && l.Count > 0;
        public static bool hasRegisterIn(string eventname) => ins.TryGetValue(eventname ?? "", out var l) && l.Count > 0;

        /// <summary>To the game side: handled by processOutEvents.</summary>
        public static void fireOut(string eventname, params object[] args) => firedOuts.Add(new Fired { name = eventname, args = args ?? new object[0] });

        /// <summary>To the network side: handled by processInEvents (KBEngineApp.process).</summary>
        public static void fireIn(string eventname, params object[] args)
        {
            if (!hasRegisterIn(eventname)) { Dbg.WARNING_MSG("Event::fireIn: event(" + eventname + ") not found!"); return; }
            firedIns.Add(new Fired { name = eventname, args = args ?? new object[0] });
        }

        public static void fireAll(string eventname, params object[] args) { fireIn(eventname, args); fireOut(eventname, args); }
        public static void processOutEvents() { if (!paused) process(outs, ref firedOuts); }
        public static void processInEvents() { if (!paused) process(ins, ref firedIns); }
        public static void clear() { outs.Clear(); ins.Clear(); clearFiredEvents(); }
        public static void clearFiredEvents() { firedOuts.Clear(); firedIns.Clear(); }
        public static void pause() => paused = true;
        public static void resume() => paused = false;
        public static bool isPause() => paused;
        public static void monitor_Enter(object obj) => Monitor.Enter(obj);
        public static void monitor_Exit(object obj) => Monitor.Exit(obj);

        static bool register(Dictionary<string, List<Handler>> table, string eventname, object obj, string funcname)
        {
            MethodInfo m = obj == null || eventname == null ? null : findMethod(obj.GetType(), funcname);
            if (m == null) { Dbg.ERROR_MSG("Event::register: " + obj + " has no public method " + funcname + " for event " + eventname); return false; }
            if (!table.TryGetValue(eventname, out var list)) table[eventname] = list = new List<Handler>();
            if (list.Any(h => h.obj == obj && h.funcname == funcname)) return false;
            list.Add(new Handler { obj = obj, funcname = funcname, method = m });
            return true;
        }

        static bool deregister(Dictionary<string, List<Handler>> table, string eventname, object obj, string funcname)
        {
            int n = 0;
            foreach (var kv in table)
                if (eventname == null || kv.Key == eventname)
                    n += kv.Value.RemoveAll(h => h.obj == obj && (funcname == null || h.funcname == funcname));
            return n > 0;
        }

        // Events fired while handling go to the next round.
        static void process(Dictionary<string, List<Handler>> table, ref List<Fired> fired)
        {
            List<Fired> now = fired;
            fired = new List<Fired>();
            foreach (Fired f in now)
                if (table.TryGetValue(f.name, out var list))
                    foreach (Handler h in list.ToArray())
                        if (list.Contains(h)) invoke(h.obj, h.method, f.args);
        }

        internal static MethodInfo findMethod(Type t, string name) =>
            t.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.Name == name);

        /// <summary>Calls a handler, converting each argument to its parameter type where they differ.</summary>
        internal static void invoke(object obj, MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length != args.Length) { Dbg.ERROR_MSG("Event: " + m.DeclaringType.Name + "." + m.Name + " takes " + ps.Length + " arguments, got " + args.Length); return; }
            object[] a = new object[args.Length];
            try
            {
                for (int i = 0; i < a.Length; i++)
                {
                    Type t = ps[i].ParameterType;
                    // Arguments are converted to the parameter types, so for example a boxed int
                    // can reach a Byte parameter; the KBEngine plugin passes them to Invoke
                    // unchanged.
                    a[i] = args[i] == null || t.IsInstanceOfType(args[i]) || !(args[i] is IConvertible) ? args[i] : Convert.ChangeType(args[i], t);
                }
                m.Invoke(obj, a);
            }
            catch (TargetInvocationException e) { UnityEngine.Debug.LogException(e.InnerException); }
            catch (Exception e) { Dbg.ERROR_MSG("Event: calling " + m.DeclaringType.Name + "." + m.Name + ": " + e.Message); }
        }
    }
}
