/*
 * Spawns snake enemies into the fight scene for the classic, limit and royale modes. A skin is
 * chosen through a Lua table and its "headAll" child is cloned as the enemy, then given an AI,
 * detectors and a random body length. Each new enemy is recorded in enemyList and in FightManager.
 * A one-second repeating check keeps the classic and limit modes topped up, and
 * generate_royale_init_enemy spreads the royale spawn over one immediate wave and nine timed
 * waves.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;

/// <summary>
/// 这个类用于生成敌人
/// </summary>
public class EnemySpawn : MonoBehaviour 
{
	/// <summary>
	/// Lets C# call into a Lua table through this interface; add_a_enemy binds it to the global
	/// skinConfigData.
	/// </summary>
	[CSharpCallLua]
	public interface IskinConfigData
	{
		GameObject getUserPrefab(string skinName);
		string getRandomSkin();
	}

    /// <summary>
    /// Set in Awake, so other scripts can use it from their own Start onward.
    /// </summary>
    public static EnemySpawn _instance = null;
	public GameObject enemyPrefab;
    public GameObject bigCircleDetectPrefab;
    public GameObject remoteDetectItemPrefab;
    public GameObject commonEnemyAIRemoteDetectPrefab;
	public List<GameObject> enemyList = new List<GameObject>();
    public GameObject defaultSkinPrefab;
    static int i = 0;
	static int iNeedCreateEnemyCnt = 0;
	static int iHadCreateEnemyCnt = 0;
	/// <summary>
	/// Registers this object with SceneMgr, then sets up a delayed scene check and a repeating
	/// top-up check.
	/// </summary>
	void Start () {
		SceneMgr.GetInstance().EnemySpawnObj = gameObject;
        // 这个时候把敌人生成
        Invoke("delayCheckCreateEnemy", 0.3f);


		// Clears any earlier repeating check so that calling Start again never leaves two
		// one-second checks running.
		CancelInvoke("checkAddEnemy");
		InvokeRepeating("checkAddEnemy",1.0f,1.0f);
	}

	/// <summary>
	/// Adds at most one enemy per second. For example, with classicEnemyNum at 10 an enemy is added
	/// on each tick until allSortSnakeList holds 11 entries.
	/// </summary>
	void checkAddEnemy()
	{
		//检测是否需要普通模式
		if ((FightManager.mode == GameConfig.classicMode) && (FightManager._instance.allSortSnakeList.Count < GameConfig.classicEnemyNum+1)) {
			//生成新的怪兽
			add_a_enemy(false);
		} 
		//检测是否需要生成竞技模式的敌人
		else if((FightManager.mode == GameConfig.limitMode) && (FightManager._instance.allSortSnakeList.Count < GameConfig.limitEnemyNum+1))
		{
			add_a_enemy(false);
		}   
	}

    /// <summary>
    /// 检测创建敌人
    /// </summary>
	void delayCheckCreateEnemy()
    {
        SceneMgr.GetInstance().checkCreateEnemy();
    }

	void Awake(){
		_instance = this;
	}
	
	void Update () {

	}

    /// <summary>
    /// 防止玩家和敌人出生的时候碰在一起，揍在一起
    /// 这个函数返回一个地图上离出生玩家很远的位置。
    /// </summary>
    /// <returns></returns>
    Vector2 getNoCollidePlayerPos()
    {
        // When there is no player head yet, enemies spawn at the map origin.
        if(FightManager.playerHeadAll == null)
        {
            return new Vector2(0,0);
        }

        // Mirrors the player through the origin. A player at (3,4) gives (-3,-4), which is a
        // distance of 10 away, twice the player's distance from the origin.
        Vector2 ret = -FightManager.playerHeadAll.transform.position;                      // 取得和玩家相对地图原点对称的坐标

        // 如果和玩家的就近距离不大于runSpeed。 就返回地图的中心。
        if (System.Math.Abs(Vector2.Distance(ret, FightManager.playerHeadAll.transform.position)) <= GameConfig.runSpeed)
        {
            double xBot = GameConfig.maxX / 2f;
            double yBot= GameConfig.maxY / 2f;
            ret = new Vector2((float)xBot, (float)yBot);
        }

        return ret;
    }

    /// <summary>
    /// 生成一个新的敌人
    /// </summary>
	public void delay_add_a_enemy()
    {
        // Only raises the static pending count; no enemy is created in this method.
        iNeedCreateEnemyCnt++;
    }


   /// <summary>
   /// 生成新的敌人
   /// </summary>
   /// <param name="bInit">是否是初始化阶段, 为了避免玩家和敌人出生的时候离得太近。近和出生点对称的位置的 逻辑也放在这个函数当中</param>
   /// <param name="bRoyaleFlag">是否是pve竞技模式，影响到敌人出生点, 同时、竞技模式的敌人生成是统一下落的</param>
	public void add_a_enemy(bool bInit = false, bool bRoyaleFlag = false)
	{
        string skinName = string.Empty;

        LuaEnv luaenv = LuaEnvMgr.get_instance();
        // Runs the Lua require on every spawn and then reads the module's global table.
        luaenv.DoString("require('skinConfigData')");
        IskinConfigData iSkinData = luaenv.Global.Get<IskinConfigData>("skinConfigData");
        object retObj = iSkinData.getRandomSkin();

        skinName = retObj.ToString();                                       // 这个是"red"字符串，用于加载身体贴图
        // An empty skin name falls back to "red".
        if (skinName.Length <= 0)
        {
            Debug.Log("can't find the enemy skin");
            skinName = "red";
        }

        GameObject prefabSkin = iSkinData.getUserPrefab(skinName);
        if(prefabSkin == null)
        {
            prefabSkin = defaultSkinPrefab;
        }
        // Only the "headAll" child of the skin prefab is cloned. The rest of the prefab is not
        // instantiated.
        GameObject headAll = prefabSkin.gameObject.transform.Find("headAll").gameObject;
        GameObject enemyAll;

        if (bRoyaleFlag)
        {
            //竞技模式，从天上掉落出来
            enemyAll = Instantiate(headAll, RoyaleSpawn._instance.getRandomTargetPosExcludeStone(), Quaternion.identity) as GameObject;
        }
        else if (bInit)         // 初始化阶段，地图上的文字显示不成功。
        {
            enemyAll = Instantiate(headAll, GameConfig.get_random_pos(), Quaternion.identity) as GameObject;
        }
        else
        {
            enemyAll = Instantiate(headAll, getNoCollidePlayerPos(), Quaternion.identity) as GameObject;
        }

        BodyManager bodyMgr = enemyAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>();
        bodyMgr.skinName = skinName;                // 给身体管理器赋值贴图id
        // Must run before add_body_len below, because the body list is built from this skin name.
        bodyMgr.setBodyPrefabList(skinName);        // 初始化身体列表管理，用于更新蛇身体时没有出现的部件

        enemyAll.transform.Find("head").gameObject.transform.tag = "enemy";
		enemyAll.transform.Find("head").gameObject.AddComponent<EventMgr>();
		enemyAll.transform.Find("head").gameObject.AddComponent<InputMgr>();
        if (bRoyaleFlag)
        {
            enemyAll.transform.Find("head").gameObject.AddComponent<Bag>();
            enemyAll.AddComponent<RoyaleEnemyAI>();
            if (bigCircleDetectPrefab != null)          // 探测和捡起物体，进行道具捡起动作
            {
                // The detector is parented to the enemy root at local (0,0), so it moves with the
                // enemy.
                GameObject bigCircleDetect = Instantiate(bigCircleDetectPrefab, enemyAll.transform.position, Quaternion.identity) as GameObject;
                bigCircleDetect.transform.parent = enemyAll.transform;
                bigCircleDetect.transform.localPosition = new Vector2(0, 0);
            }
            if (remoteDetectItemPrefab != null)// 远处道具探测。
            {
                GameObject bigCircleDetect = Instantiate(remoteDetectItemPrefab, enemyAll.transform.position, Quaternion.identity) as GameObject;
                bigCircleDetect.transform.parent = enemyAll.transform;
                bigCircleDetect.transform.localPosition = new Vector2(0, 0);
            }
            // Royale enemies get a collider radius of 0.65 and common enemies get 0.8. Both
            // branches need a SphereCollider on the cloned root.
            enemyAll.transform.GetComponent<SphereCollider>().radius = 0.65f;
        }
        else
        {
            enemyAll.AddComponent<CommonEnemyAI>();
            if (commonEnemyAIRemoteDetectPrefab != null )
            {
                GameObject bigCircleDetect = Instantiate(commonEnemyAIRemoteDetectPrefab, enemyAll.transform.position, Quaternion.identity) as GameObject;
                bigCircleDetect.transform.parent = enemyAll.transform;
                bigCircleDetect.transform.localPosition = new Vector2(0, 0);
            }
            enemyAll.transform.GetComponent<SphereCollider>().radius = 0.8f;
        }
        
        
        int iAddlen = 0;
        if ( bRoyaleFlag ) {
            iAddlen = GameConfig.ramdon_royale_enemy_body_len();
        } else {
            iAddlen = GameConfig.ramdon_comm_enemy_body_len();
        }
        enemyAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().add_body_len(enemyAll, iAddlen);

		// The static counter is raised before use, so the first enemy is named "enemyAll_1". Names
		// keep counting up for as long as the class stays loaded.
		i++;
		enemyAll.name = "enemyAll_" + i;

		enemyList.Add (enemyAll);
		FightManager._instance.addSnake (enemyAll);
	}

    /// <summary>
    /// 中弹后要从列表当中删除
    /// </summary>
    /// <param name="enemyAll"></param>
	public void del_a_enemy(GameObject enemyAll)
	{
		// Keeps enemyList and FightManager in step. Removing an item that is not in the list has
		// no effect.
		enemyList.Remove (enemyAll);
		FightManager._instance.removeSnake(enemyAll);
	}

	public void generate_comm_init_enemy(int iEnemyNum, bool bRoyaleFlag = false)
	{
		if (bRoyaleFlag) {
		} else {
			// Spawns at random positions, without the mirror-position logic.
			for (int i = 0; i < iEnemyNum; i++) {
				add_a_enemy (true, bRoyaleFlag);
			}
		}
	}
	public void generate_royale_init_enemy()
	{
		// Drops any waves still pending from an earlier call so they do not add to the new spawn.
		CancelInvoke ("delay_create_royale_enemy");
		// Nine timed waves of a tenth of the total follow; the first wave takes the rest.
		first_create_royale_enemy (GameConfig.pveRoyaleEnemyNum - 9 * (GameConfig.pveRoyaleEnemyNum / 10));

		// Nine calls, one every 0.1 seconds from 0.2 to 1.0 seconds.
		Invoke ("delay_create_royale_enemy", 0.2f);
		Invoke ("delay_create_royale_enemy", 0.3f);
		Invoke ("delay_create_royale_enemy", 0.4f);
		Invoke ("delay_create_royale_enemy", 0.5f);
		Invoke ("delay_create_royale_enemy", 0.6f);
		Invoke ("delay_create_royale_enemy", 0.7f);
		Invoke ("delay_create_royale_enemy", 0.8f);
		Invoke ("delay_create_royale_enemy", 0.9f);
		Invoke ("delay_create_royale_enemy", 1.0f);
	}
	/// <summary>
	///   在第一次生成的时候，按照剩余的人数来进行，10 % 这样的循环方式，使得生成的数量是整数
	///  这样就符合竞技模式生成数量是10的倍数这样的规则
	/// </summary>
	/// <param name="iNum">要生成的敌人数量</param>
	void first_create_royale_enemy(int iNum)
	{
		for (int i = 0; i < iNum; i++) {
			add_a_enemy (true,true);
		}
	}

	/// <summary>
	/// Each royale enemy drops in at a random target position chosen by RoyaleSpawn.
	/// </summary>
	void delay_create_royale_enemy()
	{
		// Per-wave size is the total divided by ten, rounded down; a total of 25 gives 2 enemies per
		// wave after a first wave of 7.
		for (int i = 0; i < GameConfig.pveRoyaleEnemyNum / 10; i++) {
			add_a_enemy (true,true);
		}
	}
}
