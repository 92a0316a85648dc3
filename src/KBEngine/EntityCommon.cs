using System;

namespace KBEngine{
	public class EntityCommon : if_Entity_error_use______git_submodule_update_____kbengine_plugins_______open_this_file_and_I_will_tell_you{
        /// <summary>
        /// The old value is unused. Listeners get the entity and the current modelID.
        /// </summary>
        public virtual void set_modelID(Object old)
        {
            Object newv = getDefinedProperty("modelID");
            Event.fireOut("set_modelID", new object[] { this, newv });
        }
    }
}
