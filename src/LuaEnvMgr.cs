/*
 * Holds one shared xLua environment, created at class initialization. get_instance recreates it if
 * the field is cleared.
 */
using UnityEngine;
using XLua;

public class LuaEnvMgr {

	// Use this for initialization
	void Start () {
	
	}
	
	public static XLua.LuaEnv instance = new XLua.LuaEnv();
	
	public static XLua.LuaEnv get_instance()
	{
		if (instance == null)
		{
			instance = new XLua.LuaEnv();
		}
		return instance;
	}
}
