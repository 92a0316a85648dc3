// Stand-in for the KBEngine client plugin's Entity (the base of entity scripts) and the base name EntityCommon uses.
using System.Collections.Generic;
using UnityEngine;

namespace KBEngine
{
    public class Entity
    {
        public int id;
        public string className;
        public Vector3 position;
        public Vector3 direction;
        /// <summary>The property values last sent by the server.</summary>
        internal Dictionary<string, object> defined = new Dictionary<string, object>();

        public virtual void __init__() { }
        public virtual void onDestroy() { }
        public virtual void onEnterWorld() { }

        public bool isPlayer() => KBEngineApp.app != null && KBEngineApp.app.player() == this;
        public object getDefinedProperty(string name) => defined.TryGetValue(name, out object v) ? v : null;
        public void baseCall(string methodname, params object[] arguments) => call(false, methodname, arguments);
        public void cellCall(string methodname, params object[] arguments) => call(true, methodname, arguments);

        void call(bool cell, string methodname, object[] arguments)
        {
            KBEngineApp app = KBEngineApp.app;
            if (app == null || app.findEntity(id) != this)
            {
                Dbg.ERROR_MSG(className + "::" + (cell ? "cellCall" : "baseCall") + "(" + methodname + "): entity " + id + " is not on the server");
                return;
            }
            // The call goes straight to the in-process Server, not over the network as in the
            // KBEngine plugin, and its arguments are not checked against entity definitions.
            app.server.call(id, cell, methodname, arguments ?? new object[0]);
        }
    }

    public class if_Entity_error_use______git_submodule_update_____kbengine_plugins_______open_this_file_and_I_will_tell_you : Entity { }
}
