/*
 * Lists the types xLua should inject hotfix hooks into, mixing two styles: a reflection query
 * behind a property and a fixed field list. Both entries carry the Stateless flag.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using XLua;
using Login = KBEngine.Login;

//配置需要热补的类，有多种配置风格，可混用
public static class HotfixCfg
{
    [Hotfix(HotfixFlag.Stateless)]
    public static List<Type> by_property {
        get {
            // Loads Assembly-CSharp on every read and keeps types whose namespace equals KBEngine
            // or HiAssetBundle exactly, so deeper namespaces such as KBEngine.X are left out.
            return Assembly.Load("Assembly-CSharp").GetTypes()
                .Where(type => type.Namespace == "KBEngine" || type.Namespace == "HiAssetBundle")
                .ToList();
        }
    }

    [Hotfix(HotfixFlag.Stateless)]
    public static List<Type> by_field = new List<Type>() {
        typeof(CheckCreateLogin),
        typeof(Login),
        typeof(Achivement),
        typeof(AllBodyManager),
        typeof(body),
        typeof(BodyManager),
        typeof(CameraFollow),
        typeof(CheckAppUpdate),
        typeof(CreateHeadMgr),
        typeof(EnemyAI),
        typeof(EnemySpawn),
        typeof(FightManager),
        typeof(FoodSpawn),
        typeof(GameConfig),
        typeof(GameOver),
        typeof(GameSaveData),
        typeof(head),
        typeof(HeadName),
        typeof(Help),
        typeof(JsonNetwork),
        typeof(LogMgr),
        typeof(MainMenuButton),
        typeof(Name),
        typeof(UnityEngine.Network),
        typeof(PullFood),
        typeof(Shop),
        typeof(AdmobDlg),
    };
}
