// Stand-in for the KBEngine client plugin's Dbg log: every line goes to UnityEngine.Debug.
namespace KBEngine
{
    public static class Dbg
    {
        public static void DEBUG_MSG(object s) => UnityEngine.Debug.Log(s);
        public static void WARNING_MSG(object s) => UnityEngine.Debug.LogWarning(s);
        public static void ERROR_MSG(object s) => UnityEngine.Debug.LogError(s);
    }
}
