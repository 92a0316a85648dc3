// Stand-ins for the engine types the game only names: the legacy Network class (a type in
// HotfixCfg's list) and the UI event system's current selection.
namespace UnityEngine
{
    public class Network { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        void Awake() { current = this; }
    }
}
