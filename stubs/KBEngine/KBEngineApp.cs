// Stand-in for the KBEngine client plugin's KBEngineApp: the client side of the (in-process) server link.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace KBEngine
{
    public class KBEngineArgs
    {
        public string ip = "127.0.0.1";
        public int port = 20013;
    }

    public class KBEngineApp
    {
        public static KBEngineApp app;
        /// <summary>Class name of the player entity.</summary>
        public string entity_type = "";
        /// <summary>The random id the server gave this login.</summary>
        public UInt64 entity_uuid;
        int entity_id;
        readonly KBEngineArgs args;
        readonly Dictionary<int, Entity> entities = new Dictionary<int, Entity>();
        readonly List<Action> replies = new List<Action>();
        static readonly Dictionary<string, Type> entityTypes = new Dictionary<string, Type>();
        internal readonly Server server;
        UnityEngine.Vector3 sentPosition;

        public KBEngineApp(KBEngineArgs args)
        {
            app = this;
            this.args = args;
            server = new Server(this);
            Event.registerIn("login", this, "login");
            Event.registerIn("createAccount", this, "createAccount");
        }

        public KBEngineArgs getInitArgs() => args;
        public Entity player() => entities.TryGetValue(entity_id, out Entity e) ? e : null;
        public Entity findEntity(int id) => entities.TryGetValue(id, out Entity e) ? e : null;
        public string serverErr(UInt16 id) => id < Server.errors.Length ? Server.errors[id] : "UNKNOWN(" + id + ")";
        public byte[] serverdatas() => new byte[0]; // this server sends no data with a failure
        public static bool validEmail(string s) => s != null && Regex.IsMatch(s, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        // In-events of the plugin.
        public void login(string username, string password, byte[] datas) => server.login(username, password, datas, false);
        public void createAccount(string username, string password, byte[] datas) => server.login(username, password, datas, true);

        /// <summary>Applies what the server sent since the last tick, then handles the in-events (their
        /// answers come on the next tick, as over a network) and sends the player's moved position.</summary>
        public void process()
        {
            if (!Server.Online && server.connected) { drop(); Event.fireOut("onDisableConnect"); } // the server went away
            while (replies.Count > 0)
            {
                Action a = replies[0];
                replies.RemoveAt(0);
                try { a(); } catch (Exception e) { UnityEngine.Debug.LogException(e); }
            }
            Event.processInEvents();
            Entity p = player();
            if (p != null && p.position != sentPosition) { sentPosition = p.position; server.updatePosition(p.id, p.position); }
        }

        public void destroy()
        {
            drop();
            Event.deregisterIn(this);
            if (app == this) app = null;
        }

        // Ends the session: the entities go, and nothing more comes from the server.
        void drop()
        {
            foreach (int id in entities.Keys.ToList()) destroyEntity(id);
            server.disconnect();
            replies.Clear();
        }

        // ---- what the server sends (queued by Server, applied in process) ----
        internal void post(Action a) => replies.Add(a);

        internal void createEntity(int id, string className, Dictionary<string, object> props, bool isPlayer, bool inWorld)
        {
            Type t = entityType(className);
            if (t == null) { Dbg.ERROR_MSG("KBEngineApp::createEntity: class KBEngine." + className + " not found"); return; }
            Entity e = (Entity)Activator.CreateInstance(t);
            e.id = id;
            e.className = className;
            e.defined = props;
            entities[id] = e;
            if (isPlayer) { entity_id = id; entity_type = className; }
            e.__init__();
            // The first values reach the scripts the way changes do (old value null).
            foreach (string name in props.Keys.ToList()) callSetter(e, name, null);
            if (inWorld) e.onEnterWorld();
        }

        internal void destroyEntity(int id)
        {
            if (!entities.TryGetValue(id, out Entity e)) return;
            e.onDestroy();
            entities.Remove(id);
        }

        /// <summary>The entity enters the world (a space, e.g. the free-for-all room) at that position.</summary>
        internal void enterWorld(int id, UnityEngine.Vector3 position)
        {
            if (!entities.TryGetValue(id, out Entity e)) return;
            e.position = position;
            e.onEnterWorld();
        }

        /// <summary>The entity's position as the server sends it: reaches the script as set_position(old).</summary>
        internal void updatePosition(int id, UnityEngine.Vector3 position)
        {
            if (!entities.TryGetValue(id, out Entity e)) return;
            object old = e.position;
            e.position = position;
            callSetter(e, "position", old);
        }

        internal void updateProperty(int id, string name, object value)
        {
            if (!entities.TryGetValue(id, out Entity e)) return;
            object old = e.getDefinedProperty(name);
            e.defined[name] = value;
            callSetter(e, name, old);
        }

        internal void callMethod(int id, string name, object[] args)
        {
            if (!entities.TryGetValue(id, out Entity e)) return;
            var m = Event.findMethod(e.GetType(), name);
            if (m == null) { Dbg.ERROR_MSG(e.className + " has no client method " + name); return; }
            Event.invoke(e, m, args);
        }

        static void callSetter(Entity e, string name, object old)
        {
            var m = e.GetType().GetMethod("set_" + name, new[] { typeof(object) });
            if (m != null) Event.invoke(e, m, new[] { old });
        }

        // The game's entity scripts are KBEngine.<className> in the game's assembly, which this one doesn't reference.
        static Type entityType(string className)
        {
            if (entityTypes.TryGetValue(className, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("KBEngine." + className))
                .FirstOrDefault(x => x != null && typeof(Entity).IsAssignableFrom(x));
            if (t != null) entityTypes[className] = t;
            return t;
        }
    }
}
