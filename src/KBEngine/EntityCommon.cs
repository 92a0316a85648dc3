/*
 * Shared base for client entities that turns server property changes into out-events, reading each
 * new value through getDefinedProperty so listeners get it together with the entity.
 */
using System;

namespace KBEngine{
	public class EntityCommon : if_Entity_error_use______git_submodule_update_____kbengine_plugins_______open_this_file_and_I_will_tell_you{
        /// <summary>
        /// The old value is ignored; only the entity and its current modelID are fired.
        /// </summary>
        public virtual void set_modelID(Object old)
        {
            Object newv = getDefinedProperty("modelID");
            Event.fireOut("set_modelID", new object[] { this, newv });
        }
        // Out-event set_<name>(entity, new value); set_common_prop(entity, name, new value, old value).
        protected void firePropSet(string name) { Event.fireOut("set_" + name, new object[] { this, getDefinedProperty(name) }); }
        protected void fireCommonProp(string name, Object old) { Event.fireOut("set_common_prop", new object[] { this, name, getDefinedProperty(name), old }); }
    }
}
