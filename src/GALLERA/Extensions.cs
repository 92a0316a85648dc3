/*
 * Extension methods on GameObject fetch or attach NGUI-style UIButton and UILabel components; the
 * LuaCallCSharp attribute exposes these helpers to Lua scripts through xLua.
 */
using XLua;

namespace GALLERA
{
    [LuaCallCSharp(GenFlag.No)]
    public static class Extensions
    {
        public static UIButton GetButton(this UnityEngine.GameObject go)
        {
            return go.GetComponent<UIButton>();
        }

        public static UILabel GetLabel(this UnityEngine.GameObject go)
        {
            return go.GetComponent<UILabel>();
        }

        public static void AddLabel(this UnityEngine.GameObject go)
        {
            // Adds a new UILabel without checking for an existing one, and does not return it.
            go.AddComponent<UILabel>();
        }
    }
}
