/*
 * Creates, reuses and removes the enemy GameObjects kept in enemyList, placed around the circle
 * given by enemyAIdefaultPosition and RADIUS. delay_add_a_enemy first reactivates a hidden enemy
 * and builds new ones through generate_royale_init_enemy only when none is hidden.
 * generate_comm_init_enemy loops over that same builder. The builder picks a skin and prefab
 * through iSkinConfigData, which the Lua bridge can supply, adds EnemyActor and either a detection
 * cube or an AimSystem, and appends the result to enemyList. del_a_enemy is the path here that
 * shrinks the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemySpawn : MonoBehaviour
{
    /// <summary>
    /// Has the same shape as IskinConfigData.getUserPrefab, so the builder can hold that lookup as
    /// a delegate.
    /// </summary>
    public delegate UnityEngine.GameObject GetUserPrefab(string skinName);

    /// <summary>
    /// Skin lookup the builder depends on: getRandomSkin names a skin and getUserPrefab maps a name
    /// to a prefab. The builder treats a null prefab as meaning that skin has none.
    /// </summary>
    public interface IskinConfigData
    {
        UnityEngine.GameObject getUserPrefab(string skinName);
        string getRandomSkin();
    }

    public void delay_add_a_enemy() {
        // Nothing is added or reused until the player sync reports ready.
        if (logicSyncPlayerReady == false)
        {
            return;
        }

        //synic player cnt
        int playerCnt = logicSyncPlayerCnt;
        int curenemyCount = enemyList.Count;
        int activeCnt = 0;

        // The first inactive enemy is moved to a point from GetCreateActorRandomPtWithoutTheCenter
        // and shown, which ends the call. At most one enemy is reused per call.
        for (int i = 0; i < curenemyCount; i++) {
            if (enemyList[i].active == false) {
                enemyList[i].transform.position = GameTool._instance.GetCreateActorRandomPtWithoutTheCenter(enemyAIdefaultPosition,RADIUS);
                enemyList[i].SetActive(true);
                return;
            }else
                activeCnt++;
            
        }
        
        // Reaching here means every listed enemy was active, so curenemyCount - activeCnt is 0 and
        // spawnCnt equals playerCnt. With 3 active enemies and playerCnt 2, two more are built,
        // giving 5. A negative playerCnt builds none.
        if (curenemyCount - activeCnt <= playerCnt)
        {           
            int spawnCnt = playerCnt - (curenemyCount - activeCnt);
            for (int j = 0; j < spawnCnt; ++j)
            {
                // bIsFriend true keeps these off the remote-detect path. Each new enemy is the
                // last list entry right after this call, which the next two lines rely on.
                generate_royale_init_enemy(false,true);
                int newLastPos = enemyList.Count - 1;
                enemyList[newLastPos].transform.position = GameTool._instance.GetCreateActorRandomPtWithoutTheCenter(enemyAIdefaultPosition, RADIUS);
                enemyList[newLastPos].SetActive(true);
            }            
        }
       
     
        return;
    }
    /// <summary>
    /// Removing before destroying keeps enemyList free of destroyed entries. A GameObject that is
    /// not in the list is still destroyed.
    /// </summary>
    public void del_a_enemy(GameObject g)
    {
        enemyList.Remove(g);
        GameObject.Destroy(g);
    }

    // create enemy with no remote detect item
    public void generate_comm_init_enemy(int establish_comm_init, bool bIsFriend = false)
    {
        // A count of zero or less builds nothing. bIsCommon true sends every one of them down the
        // plain path.
        for (int i = 0; i < establish_comm_init; i++)
            generate_royale_init_enemy(true, bIsFriend);
    }

    public void generate_royale_init_enemy(bool bIsCommon = false, bool bIsFriend = false)
    {      
        // Path choice: a friend never takes the remote-detect path, any other enemy asks
        // FloodingControl.UseRemoteDetectItem, and bIsCommon overrides both to false.
        bool enemyRandom = true;
        GameObject newenemy;
        if (bIsFriend)
            enemyRandom = false;
        else
           enemyRandom = FloodingControl.UseRemoteDetectItem();
        // The random skin is fetched even when the chosen path ends up using the default skin.
        var randomSkin = iSkinConfigData.getRandomSkin();
        GetUserPrefab getUserPrefab = iSkinConfigData.getUserPrefab;
        if (bIsCommon)
            enemyRandom = false;
        if (enemyRandom)
        {
            // The detection-cube variant needs remoteDetectItemPrefab. Without it, this path
            // builds the plain version instead.
            if (remoteDetectItemPrefab != null)
            {
                var randomEnemyPrefab = getUserPrefab(randomSkin);
                if (randomEnemyPrefab != null)
                {
                    newenemy = UnityEngine.Object.Instantiate(randomEnemyPrefab);
                    var enemyActor = newenemy.AddComponent<EnemyActor>();

                    // The CharacterController comes from the skin prefab. These fixed values
                    // replace its settings, and turning detectCollisions off keeps other colliders
                    // from hitting it.
                    var characterController = newenemy.GetComponent<CharacterController>();
                    characterController.center = new Vector3(0f, 10f, -1f);
                    characterController.radius = 1f;
                    characterController.height = 15f;
                    characterController.minMoveDistance = 0f;
                    characterController.detectCollisions = false;
                    enemyActor.init(randomSkin);
                    // The cube is parented under Male_BoundPose_01/root, with a fixed local offset
                    // and rotation and a very long box collider.
                    var male_transform = newenemy.transform.Find("Male_BoundPose_01");
                    var attackCube = UnityEngine.Object.Instantiate(remoteDetectItemPrefab);
                    attackCube.transform.parent = male_transform.Find("root");
                    attackCube.transform.localPosition = new Vector3(0f, 120f, 50f);
                    attackCube.transform.localRotation = Quaternion.identity;
                    attackCube.GetComponent<BoxCollider>().center = new Vector3(0f, -10f, -1.5f);
                    attackCube.GetComponent<BoxCollider>().size = new Vector3(6f, 400000f, 50f);
                }
                else
                {
                    // With no prefab for the random skin, the default skin's name is used both for
                    // the prefab and for EnemyActor.init, and the plain setup replaces the cube.
                    randomEnemyPrefab = getUserPrefab(defaultSkinPrefab.name);
                    newenemy = UnityEngine.Object.Instantiate(randomEnemyPrefab);
                    var enemyActor = newenemy.AddComponent<EnemyActor>();
                    var newenemyWasher = newenemy.transform.Find("washer");
                    newenemyWasher.localPosition += new Vector3(0, 18, 0);
                    newenemyWasher.localScale += new Vector3(1, 1, 1);
                    newenemy.AddComponent<AimSystem>();
                    enemyActor.init(defaultSkinPrefab.name);

                }
            }
            else
            {
                // A random skin without a prefab falls back to the default skin, as above.
                if (getUserPrefab(randomSkin) == null)
                    randomSkin = defaultSkinPrefab.name;
                var randomEnemyPrefab = getUserPrefab(randomSkin);
                newenemy = UnityEngine.Object.Instantiate(randomEnemyPrefab);               
                var enemyActor = newenemy.AddComponent<EnemyActor>();
                // The plain setup raises the child named washer by 18, grows its scale by 1 on
                // each axis and adds AimSystem.
                var newenemyWasher = newenemy.transform.Find("washer");
                newenemyWasher.localPosition += new Vector3(0, 18, 0);
                newenemyWasher.localScale += new Vector3(1, 1, 1);
                newenemy.AddComponent<AimSystem>();
                enemyActor.init(randomSkin);

            }
        }
        else
        {
            // A random skin without a prefab falls back to the default skin.
            if (getUserPrefab(randomSkin) == null)
                randomSkin = defaultSkinPrefab.name;
            var randomEnemyPrefab = getUserPrefab(randomSkin);
            newenemy = UnityEngine.Object.Instantiate(randomEnemyPrefab);

            var enemyActor = newenemy.AddComponent<EnemyActor>();
            var newenemyWasher = newenemy.transform.Find("washer");
            newenemyWasher.localPosition += new Vector3(0, 18, 0);
            newenemyWasher.localScale += new Vector3(1, 1, 1);
            newenemy.AddComponent<AimSystem>();
            enemyActor.init(randomSkin);
        }
        // Every path ends here, so each call adds exactly one entry to enemyList.
        enemyList.Add(newenemy);
    }
    /// <summary>
    /// Singleton read by EnemyAI and delay_add_a_enemy. Lua can replace it through EnemySpawnWrap.
    /// </summary>
    public static EnemySpawn _instance;
    public GameObject enemyPrefab;
    public GameObject bigCircleDetectPrefab;
    public GameObject remoteDetectItemPrefab;
    public GameObject commonEnemyAIRemoteDetectPrefab;
    /// <summary>
    /// Holds active and inactive enemies alike. delay_add_a_enemy reuses inactive entries before it
    /// grows the list.
    /// </summary>
    public List<GameObject> enemyList;
    public GameObject defaultSkinPrefab;
}
