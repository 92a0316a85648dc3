/*
 * Exercises the game's xLua setup. Each test starts from Env, which resets the engine, registers
 * the Lua loader and takes the shared LuaEnv. The tests read Lua tables through C# interfaces
 * backed by generated bridges, call game classes from Lua through the CS table, and check that C#
 * exceptions come back as Lua errors.
 */
using UnityEngine;
using Xunit;

public class XLuaTests
{
    static XLua.LuaEnv Env()
    {
        // The reset comes before the loader and the environment are fetched, so each test begins
        // from a fresh engine state.
        Engine.Reset();
        LuaLoadMgr.checkAddLoader();
        return LuaEnvMgr.get_instance();
    }

    [Fact]
    public void GameModulesAnswerThroughTheGeneratedBridges()
    {
        XLua.LuaEnv env = Env();
        env.DoString("require('userGameData') require('skinConfigData')");
        // The Lua tables are read as C# interfaces, and the IsType checks below confirm that
        // generated bridge classes back them.
        CreateHeadMgr.IuserGameData user = env.Global.Get<CreateHeadMgr.IuserGameData>("userGameData");
        EnemySpawn.IskinConfigData skins = env.Global.Get<EnemySpawn.IskinConfigData>("skinConfigData");
        Assert.IsType<XLua.CSObjectWrap.CreateHeadMgrIuserGameDataBridge>(user);
        Assert.IsType<XLua.CSObjectWrap.EnemySpawnIskinConfigDataBridge>(skins);
        Assert.Equal("red", user.getUseSkin());
        Assert.Equal("red", skins.getRandomSkin());
        Assert.Null(skins.getUserPrefab("red"));

        // The Lua field is changed afterwards, so a fresh Get shows that the interface reads the
        // current table value: 12.
        env.DoString("userGameData.gold = 12");
        Assert.Equal(12, env.Global.Get<Name.IuserGameData>("userGameData").getGoldMoney());
    }

    [Fact]
    public void LuaReachesTheGameThroughTheWraps()
    {
        XLua.LuaEnv env = Env();
        var log = new System.Text.StringBuilder();
        // Output is redirected so the line logged from Lua can be checked.
        Engine.Output = line => log.AppendLine(line);
        // The mode is set before the food count is asked for; under classic mode the test expects
        // pveNormalFoodNum.
        FightManager.mode = GameConfig.classicMode;
        // DoString returns the Lua return values as an object array: the food count and whether
        // the instance is non-nil.
        object[] r = env.DoString("CS.LogMgr.debugInfo('from lua') return CS.SceneMgr.get_normal_food_num(), CS.SceneMgr.GetInstance() ~= nil");
        Assert.Equal(GameConfig.pveNormalFoodNum, System.Convert.ToInt32(r[0]));
        Assert.Equal(true, r[1]);
        Assert.Contains("from lua", log.ToString());
    }

    [Fact]
    public void ACSharpExceptionComesBackToLuaAsACatchableError()
    {
        XLua.LuaEnv env = Env();
        FightManager.mode = GameConfig.classicMode;
        // Calling setHeadName with a nil first argument raises a C# exception, which pcall turns
        // into false plus an error message.
        object[] r = env.DoString("return pcall(function() CS.SceneMgr.GetInstance():setHeadName(nil, 'x') end)");
        Assert.Equal(false, r[0]);
        Assert.Contains("c# exception", (string)r[1]);
        // The environment stays usable after the caught error.
        Assert.Equal(GameConfig.pveNormalFoodNum, System.Convert.ToInt32(env.DoString("return CS.SceneMgr.get_normal_food_num()")[0]));
        // Without pcall, the same error escapes DoString as a LuaException.
        Assert.Throws<XLua.LuaException>(() => env.DoString("CS.SceneMgr.GetInstance():setHeadName(nil, 'x')"));
    }
}
