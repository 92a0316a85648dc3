/*
 * Routes game-mode-specific work through one lazily created singleton: it reads the static
 * FightManager.mode and dispatches to head-creation, spawner and scene-loading components for the
 * classic, limit, royale, free PvP and block modes. Scene objects holding CreateHeadMgr,
 * EnemySpawn and RoyaleSpawn are attached through its public fields, and the methods that use them
 * quietly do nothing until those are set. Free PvP data comes from network entity properties, and
 * per-snake calls reach the EventMgr or InputMgr on a child named "head" under the given root
 * object. startFight writes the mode that the other methods later read, so it has to run before
 * them.
 */
using System;
using UnityEngine;
using Login = KBEngine.Login;

public class SceneMgr
{
    /// <summary>
    /// Holds the one instance, created on the first GetInstance call and not replaced afterwards.
    /// </summary>
    private static SceneMgr uniqueInstance;

    /// <summary>
    /// Must be assigned by scene code before reqCreatePvePlayer or onCreatePvpPlayer; while it is
    /// null both only log and return.
    /// </summary>
    public GameObject createHeadMgrObj;

    /// <summary>
    /// This field and RoyaleSpawnObj are null-checked by the spawn methods, which return silently
    /// while they are unset.
    /// </summary>
    public GameObject EnemySpawnObj;

    public GameObject RoyaleSpawnObj;

    /// <summary>
    /// Private, so the only instance comes from GetInstance.
    /// </summary>
    private SceneMgr()
    {
    }

    public static SceneMgr GetInstance()
    {
        if (uniqueInstance == null)
        {
            //创建一个
            uniqueInstance = new SceneMgr();
        }
        return uniqueInstance;
    }

    /// <summary>
    /// Forwards a PvP death to the EventMgr on the child named "head"; a null root is ignored, but
    /// a root without that child throws a NullReferenceException.
    /// </summary>
    public void playerDie(GameObject headAllObj)
    {
        if (headAllObj != null) 
        {
            headAllObj.transform.Find("head").transform.GetComponent<EventMgr>().playerPvpDie();
        }
    }

    /// <summary>
    /// Classic and limit create a non-royale PvE head (false) and royale creates a royale one
    /// (true); free PvP and any other mode do nothing here.
    /// </summary>
    public void reqCreatePvePlayer()
    {
        if (FightManager._instance == null)
        {
            Debug.Log("没有初始化FightManager._instance");
            return;
        }
        if (this.createHeadMgrObj == null)
        {
            Debug.Log("没有初始化createHeadMgrObj");
            return;
        }
        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            this.createHeadMgrObj.GetComponent<CreateHeadMgr>().pveCreateHead(false);
            return;
        }
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            this.createHeadMgrObj.GetComponent<CreateHeadMgr>().pveCreateHead(true);
            return;
        }
        if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            return;
        }
    }

    /// <summary>
    /// Returns the created head only in free PvP; in the PvE modes it builds the PvE head exactly
    /// as reqCreatePvePlayer does and returns null, and in any other mode it returns null.
    /// </summary>
    public GameObject onCreatePvpPlayer(KBEngine.Entity avatar)
    {
        if (FightManager._instance == null)
        {
            Debug.Log("没有初始化FightManager._instance");
            return null;
        }
        if (this.createHeadMgrObj == null)
        {
            Debug.Log("没有初始化createHeadMgrObj");
            return null;
        }
        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            this.createHeadMgrObj.GetComponent<CreateHeadMgr>().pveCreateHead(false);
            return null;
        }
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            this.createHeadMgrObj.GetComponent<CreateHeadMgr>().pveCreateHead(true);
            return null;
        }
        if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            // The unboxing casts require the entity to hold bodyLen as an int and name as a
            // string, or an InvalidCastException is thrown; only the x and y of the entity
            // position are used as the 2D spawn point.
            string useSkin = avatar.getDefinedProperty("useSkin").ToString();
            int iBodyLen = (int)avatar.getDefinedProperty("bodyLen");
            string cName = (string)avatar.getDefinedProperty("name");
            bool bPlayer = false;
            int id = avatar.id;
            if (avatar.isPlayer())
            {
                bPlayer = true;
            }
            GameObject result = this.createHeadMgrObj.GetComponent<CreateHeadMgr>().pvpCreateHead(id, useSkin, cName, bPlayer, iBodyLen, new Vector2(avatar.position.x, avatar.position.y));
            return result;
        }
        return null;
    }

    /// <summary>
    /// Only the three PvE modes build a local name here; the false return marks every other mode,
    /// such as free PvP, as not handled.
    /// </summary>
    public bool initHeadName(GameObject nameObj)
    {
        if (FightManager.mode == GameConfig.limitMode || FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.pveRoyaleMode)
        {
            nameObj.GetComponent<HeadName>().createPveName();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Modes other than the four listed fall back to the PvP count, for example pveBlockMode
    /// returns pvpNormalFoodNum.
    /// </summary>
    public static int get_normal_food_num()
    {
        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            return GameConfig.pveNormalFoodNum;
        }
        if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            return GameConfig.pvpNormalFoodNum;
        }
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            return GameConfig.pveRoyaleNormalFoodNum;
        }
        return GameConfig.pvpNormalFoodNum;
    }

    /// <summary>
    /// Uses the same mode mapping and PvP fallback as get_normal_food_num, but for the maximum food
    /// count.
    /// </summary>
    public static int get_max_food_num()
    {
        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            return GameConfig.pveMaxFoodNum;
        }
        if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            return GameConfig.pvpMaxFoodNum;
        }
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            return GameConfig.pveRoyaleMaxFoodNum;
        }
        return GameConfig.pvpMaxFoodNum;
    }

    public void setBodyLen(GameObject headAllObj, int iBodyLen)
    {
        if (headAllObj == null)
        {
            return;
        }
        headAllObj.transform.Find("head").transform.GetComponent<EventMgr>().setPlayerLen(iBodyLen);
    }

    /// <summary>
    /// The object is only null-checked; the count is stored in the static FightManager.kill,
    /// replacing the previous value rather than adding to it.
    /// </summary>
    public void setKill(GameObject headAllObj, int kill)
    {
        if (headAllObj == null)
        {
            return;
        }
        FightManager.kill = kill;
        Debug.Log("当前玩家击杀次数: " + Convert.ToSingle(FightManager.kill));
    }

    /// <summary>
    /// The local player is skipped, so only other players are steered by server targets. The four
    /// properties must be stored as floats or the unboxing casts throw, and they are passed with
    /// the target to the head's InputMgr.
    /// </summary>
    public void setOtherPlayerTargetPosition(KBEngine.Entity avatar, GameObject headAllObj, Vector2 vTarPosition)
    {
        if (avatar.isPlayer())
        {
            return;
        }
        float directionX = (float)avatar.getDefinedProperty("directionX");
        float directionY = (float)avatar.getDefinedProperty("directionY");
        float speed = (float)avatar.getDefinedProperty("speed");
        float sendTime = (float)avatar.getDefinedProperty("sendTime");
        headAllObj.transform.Find("head").transform.GetComponent<InputMgr>().setOtherPlayerTargetPosition(vTarPosition, directionX, directionY, speed, sendTime);
    }

    /// <summary>
    /// Unlike setBodyLen there is no null check, so a null root throws.
    /// </summary>
    public void setHeadName(GameObject headAllObj, string cName)
    {
        headAllObj.transform.Find("head").transform.GetComponent<EventMgr>().setPlayerName(cName);
    }

    /// <summary>
    /// Only classic and limit refill enemies, through the delayed single add.
    /// </summary>
    public void checkCreateEnemyAgain()
    {
        if (this.EnemySpawnObj == null)
        {
            return;
        }
        if (FightManager.mode == GameConfig.limitMode || FightManager.mode == GameConfig.classicMode)
        {
            this.EnemySpawnObj.GetComponent<EnemySpawn>().delay_add_a_enemy();
        }
    }

    /// <summary>
    /// Royale only: builds the alive center, then the grassland, then the stone, in that order.
    /// </summary>
    public void checkCreateCenterAndStoneAndGrassland()
    {
        if (this.RoyaleSpawnObj == null)
        {
            return;
        }
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            this.RoyaleSpawnObj.GetComponent<RoyaleSpawn>().generate_alive_center();
            this.RoyaleSpawnObj.GetComponent<RoyaleSpawn>().generate_grassland();
            this.RoyaleSpawnObj.GetComponent<RoyaleSpawn>().generate_stone();
        }
    }

    /// <summary>
    /// Classic and limit spawn their configured enemy counts as non-royale (false), while royale
    /// uses its own initial spawn.
    /// </summary>
    public void checkCreateEnemy()
    {
        if (this.EnemySpawnObj == null)
        {
            return;
        }
        if (FightManager.mode == GameConfig.classicMode)
        {
            this.EnemySpawnObj.GetComponent<EnemySpawn>().generate_comm_init_enemy(GameConfig.classicEnemyNum, false);
            return;
        }
        if (FightManager.mode == GameConfig.limitMode)
        {
            this.EnemySpawnObj.GetComponent<EnemySpawn>().generate_comm_init_enemy(GameConfig.limitEnemyNum, false);
            return;
        }
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            this.EnemySpawnObj.GetComponent<EnemySpawn>().generate_royale_init_enemy();
        }
    }

    /// <summary>
    /// The mode is stored and the click record and loading screen start before any check, so they
    /// still happen when free PvP is refused for an unfinished login or when the mode is unknown.
    /// </summary>
    public void startFight(int mode)
    {
        FightManager.mode = mode;
        if (NewbeeControl._instance != null) NewbeeControl._instance.recordClick(mode);
        if (LoadingFightMgr._instance != null)
        {
            LoadingFightMgr._instance.beginLoad();
        }
        if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            if (!Login.bLoginFinished)
            {
                Login._instance.info(I2.Loc.ScriptLocalization.Connecting_to_server__please_try_again_later);
                return;
            }
            // Free PvP loads the fight scene directly and then fires the room-entry request to the
            // networking layer; the PvE modes load through ResourceMgr instead.
            Application.LoadLevel("fight");
            KBEngine.Event.fireIn("wantEnterPvpFreeRoom", new object[0]);
            return;
        }
        else if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode || FightManager.mode == GameConfig.pveRoyaleMode)
        {
            ResourceMgr.instance.LoadScene("fight");
            return;
        }
        else
        {
            if (FightManager.mode != GameConfig.pveBlockMode)
            {
                return;
            }
            // Block mode forces portrait orientation before loading its scene.
            Screen.orientation = ScreenOrientation.Portrait;
            ResourceMgr.instance.LoadScene("SnakeVsBlock");
            return;
        }
    }

    //进入某个场景
    public void enterScene(string sceneName)
    {
        // Only the chat scene needs a finished server login; any other name goes straight to
        // ResourceMgr.
        if (sceneName == "chat" && !Login.bLoginFinished)
        {
            Login._instance.info(I2.Loc.ScriptLocalization.Connecting_to_server__please_try_again_later);
            return;
        }
        ResourceMgr.instance.LoadScene(sceneName);
    }

    public void serverSendKillSoundInfo(int iAllKill, int iContinueKill, string cWinName, string cLoseName)
    {
        if (FightManager._instance == null)
        {
            return;
        }       
        // When showKillMsg reports that nothing was shown, a plain message of winner, localized
        // Kill and loser is shown instead.
        bool haveKillMsg = FightManager._instance.showKillMsg(iAllKill, iContinueKill, cWinName, cLoseName, true);
        if (!haveKillMsg)
        {
            FightManager._instance.showSimpleTextMsgTwoName(cWinName, I2.Loc.ScriptLocalization.Kill, cLoseName);
        }
    }
}
