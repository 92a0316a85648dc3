/*
 * Supplies Lua source to the shared LuaEnv through a loader registered once. The loader tries the
 * "allluafile" asset bundle first, then Resources, and the load methods run require through it.
 */
using UnityEngine;
using System.Text;
using XLua;

public class LuaLoadMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	static bool bAddLoader = false;
	
	static AssetBundle luaFileAB = null;
	
	
    /// <summary>
    /// Bundle asset names keep their dots, so "ui.main" looks up "ui.main.lua.txt". Null means
    /// there is no bundle yet or no such asset, which lets addLuaLoader fall back to Resources.
    /// </summary>
    public static byte[] addLuaLoaderFromAB(ref string filename)
    {
        if (filename.Length >= 0)
        {
			if (luaFileAB == null)
			{
				return null;
			}
			
			TextAsset obj = luaFileAB.LoadAsset(filename + ".lua.txt") as TextAsset;
			if (obj == null) 
			{
				return null;
			}
		
			return Encoding.UTF8.GetBytes(obj.text);
        }

        return null;
    }
		
	public static byte[] addLuaLoaderFromResource(ref string filename)
	{
		// Dots become folders: "ui.main" loads "ui/main.lua.txt", named without its .txt extension.
		string file_name = filename.Replace('.', '/') + ".lua";
		
		TextAsset obj = (TextAsset)Resources.Load(file_name);
		
		if (obj != null)
		{
			return Encoding.UTF8.GetBytes(obj.text);
		}
		
		return null;
	}
	
	public static byte[] addLuaLoader(ref string filename)
	{
		if (filename.Length >= 0)
        {
			var ret = addLuaLoaderFromAB(ref filename);
			
			if (ret != null)
			{
				return ret;
			}
			
			return addLuaLoaderFromResource(ref filename);
        }

        return null;		
	}
	
	public static  void loadAllLuaFile()
	{
		var luaEnv = LuaEnvMgr.get_instance();
		checkAddLoader();
		
		// The loader reads luaFileAB at call time, so the bundle must be set before DoString
		// triggers require.
		luaFileAB = HiAssetBundle.AssetBundleMgr.GetAssetBundle("allluafile");
		
		luaEnv.DoString("require('loadAllLuaFile')", "chunk", null);
	}
	
	public static void checkAddLoader()
	{
		var luaEnv = LuaEnvMgr.get_instance();
		if (!bAddLoader)
		{
			luaEnv.AddLoader(addLuaLoader);
			bAddLoader = true;
		}
	}
	
	public static void loadRequireFile(string luaFile)
	{
		var luaEnv = LuaEnvMgr.get_instance();
		checkAddLoader();
		
		if (luaFileAB == null)
		{
			luaFileAB = HiAssetBundle.AssetBundleMgr.GetAssetBundle("allluafile");
		}
		
		// Escapes backslashes, then single quotes, so the name stays inside the quoted Lua
		// literal: a'b becomes a\'b. A null name concatenates as empty and runs require('').
		string safeFile = luaFile == null ? luaFile : luaFile.Replace("\\", "\\\\").Replace("'", "\\'");
		luaEnv.DoString("require('" + safeFile + "')", "chunk", null);
	}
}
