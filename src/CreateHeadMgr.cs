/*
 * Builds a snake's "headAll" object from a skin prefab, both for the local PvE player and for
 * entities in PvP. Start registers this GameObject with the SceneMgr singleton and then asks it to
 * create the PvE player. Both creation methods load Lua modules into the shared LuaEnvMgr
 * environment and ask the Lua skinConfigData table for the skin prefab, falling back to
 * defaultSkinPrefab. They then clone only that prefab's "headAll" child and wire it up: camera
 * target, BodyManager skin, event and input components, optional test AI and the starting body
 * length.
 */
using UnityEngine;
using XLua;

public class CreateHeadMgr : MonoBehaviour {

    // default skin name
    public string defaultSkinName = "red";

    // finded user skin prefab
    public GameObject defaultSkinPrefab;

    // camera object
    public GameObject cameraObject;

    /// <summary>
    /// Optional; when it is null, royale heads are created without the poison HUD text child.
    /// </summary>
    public GameObject poisonSubHpHudTextPrefab;

    /// <summary>
    /// [CSharpCallLua] lets XLua map a Lua table onto this interface, so env.Global.Get can return
    /// a typed view of it; getUserPrefab may return null, and callers check for that.
    /// </summary>
    [CSharpCallLua]public interface IskinConfigData
    {
        GameObject getUserPrefab(string skinName);
    }

    /// <summary>
    /// Typed view of the Lua userGameData table; getUseSkin returns the name of the skin currently
    /// in use.
    /// </summary>
    [CSharpCallLua]public interface IuserGameData
    {
        string getUseSkin();
    }

    // Use this for initialization
    void Start () {
        // Registered before the request on the next line, so SceneMgr can already reach this
        // manager while it handles that request.
        SceneMgr.GetInstance().createHeadMgrObj = this.gameObject;
        SceneMgr.GetInstance().reqCreatePvePlayer();
    }

    /// <summary>
    /// With bRoyaleFlag the spawn point comes from RoyaleSpawn, and a filled Bag and the poison HUD
    /// text are attached; otherwise GameConfig picks a random position. Returns the new headAll
    /// root.
    /// </summary>
    public GameObject pveCreateHead(bool bRoyaleFlag=false)
    {
        //* get skin from config data
        var env = LuaEnvMgr.get_instance();
        // Each module must be required before its global table can be fetched below.
        env.DoString("require('userGameData')");
        env.DoString("require('skinConfigData')");
        var userGameData = env.Global.Get<IuserGameData>("userGameData");
        var skinName = userGameData.getUseSkin();

        // An empty skin name falls back to "red".
        if(skinName.Length <= 0)
        {
            Debug.Log("can't find the user skin");
            skinName = "red";
        }

        var skinConfigData = env.Global.Get<IskinConfigData>("skinConfigData");
        var go = skinConfigData.getUserPrefab(skinName);
        // A skin Lua doesn't know uses the assigned defaultSkinPrefab; whichever prefab is used
        // must have a child named "headAll".
        if (go == null)
        {
            go = defaultSkinPrefab;
        }
        // Only the headAll child is cloned, not the whole skin prefab.
        var headAllOrg = go.gameObject.transform.Find("headAll").gameObject;
        GameObject headAll;
        if (bRoyaleFlag)
        {
            // Needs the RoyaleSpawn singleton; it supplies a random point that avoids stones.
            headAll = GameObject.Instantiate(headAllOrg, RoyaleSpawn._instance.getRandomTargetPosExcludeStone(), Quaternion.identity);
        }
        else
        {
            headAll = GameObject.Instantiate(headAllOrg, GameConfig.get_random_pos(), Quaternion.identity);
        }

        // The camera now follows this head, and FightManager records it as the player's head.
        cameraObject.transform.GetComponent<CameraFollow>().headAll = headAll;
        FightManager.playerHeadAll = headAll;
        // The skin name is stored on BodyManager, and the same name is then used to pick the body
        // prefabs.
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().skinName = skinName;
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().setBodyPrefabList(skinName);

        //* add event mgr and input mgr
        headAll.transform.Find("head").gameObject.AddComponent<EventMgr>();
        // Both components go on the "head" child, not on the headAll root.
        headAll.transform.Find("head").gameObject.AddComponent<InputMgr>();

        // add bag
        if(bRoyaleFlag)
        {
            // The Bag is added and then filled at once; refreshItemBtn afterwards brings the item
            // buttons in line with it.
            headAll.transform.Find("head").gameObject.AddComponent<Bag>();
            headAll.transform.Find("head").gameObject.GetComponent<Bag>().addRewardItem();

            // refresh bag item btn
            FightManager._instance.refreshItemBtn();

            // add weak hp hud text
           if(poisonSubHpHudTextPrefab != null)
           {
               // Setting transform.parent keeps the world position, so localPosition is set
               // afterwards to place the text 0.4 units above the head's origin.
               GameObject objPoisonSubHpText = GameObject.Instantiate(poisonSubHpHudTextPrefab, headAll.transform.position, Quaternion.identity);
               objPoisonSubHpText.name = "poisonSubHpHudText";
               objPoisonSubHpText.transform.parent = headAll.transform;
               objPoisonSubHpText.transform.localPosition = new Vector2(0, 0.4f);
               objPoisonSubHpText.SetActive(true);
           }
        }

        //* add ai
        if (GameConfig.bTestAIPlayer)
        {
            // With bTestAIPlayer the player's own head is AI-driven: royale mode gets
            // RoyaleEnemyAI plus two optional detector children, and other modes get CommonEnemyAI
            // with one.
            if(FightManager.mode == GameConfig.pveRoyaleMode)
            {
                headAll.AddComponent<RoyaleEnemyAI>();
                if(EnemySpawn._instance.bigCircleDetectPrefab != null)
                {
                    // Parented at local (0, 0) so the detector moves with the head.
                    GameObject objBigCircleDetect = GameObject.Instantiate(EnemySpawn._instance.bigCircleDetectPrefab, headAll.transform.position, Quaternion.identity);
                    objBigCircleDetect.transform.parent = headAll.transform;
                    objBigCircleDetect.transform.localPosition = new Vector2(0, 0);
                }
                if(EnemySpawn._instance.remoteDetectItemPrefab != null)
                {
                    GameObject objRemoteDetectItem = GameObject.Instantiate(EnemySpawn._instance.remoteDetectItemPrefab, headAll.transform.position, Quaternion.identity);
                    objRemoteDetectItem.transform.parent = headAll.transform;
                    objRemoteDetectItem.transform.localPosition = new Vector2(0, 0);
                }
                // headAll must have a SphereCollider; its radius is 0.65 in royale mode and 0.8
                // otherwise.
                headAll.transform.GetComponent<SphereCollider>().radius = 0.65f;
            }
            else
            {
                headAll.AddComponent<CommonEnemyAI>();
                if(EnemySpawn._instance.commonEnemyAIRemoteDetectPrefab != null)
                {
                    GameObject objAIRemoteDetect = GameObject.Instantiate(EnemySpawn._instance.commonEnemyAIRemoteDetectPrefab, headAll.transform.position, Quaternion.identity);
                    objAIRemoteDetect.transform.parent = headAll.transform;
                    objAIRemoteDetect.transform.localPosition = new Vector2(0, 0);
                }
                headAll.transform.GetComponent<SphereCollider>().radius = 0.8f;
            }
        }
        
        // The starting length is added last, after every component is attached.
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().add_body_len(headAll, GameConfig.playerPveInitBodyLen);
        return headAll;
    }

    /// <summary>
    /// Only when isPlayer is true does the head become the camera target and
    /// FightManager.playerHeadAll; other heads get the "OtherPlayer" tag on their head child.
    /// </summary>
    public GameObject pvpCreateHead(
        int entityId, string skinName, string headName,
        bool isPlayer, int iBodyLen, Vector2 vPos
    )
    {
        //* get skin from config data
        var env = LuaEnvMgr.get_instance();
        // Only skinConfigData is needed, since the caller passes the skin name.
        env.DoString("require('skinConfigData')");

        if(skinName.Length <= 0)
        {
            Debug.Log("can't find the user skin");
            skinName = "red";
        }

        var skinConfigData = env.Global.Get<IskinConfigData>("skinConfigData");
        var go = skinConfigData.getUserPrefab(skinName);
        if (go == null)
        {
            go = defaultSkinPrefab;
        }
        var headAllOrg = go.gameObject.transform.Find("headAll").gameObject;
        GameObject headAll = GameObject.Instantiate(headAllOrg, vPos, Quaternion.identity);
        if(isPlayer)
        {
            cameraObject.transform.GetComponent<CameraFollow>().headAll = headAll;
            FightManager.playerHeadAll = headAll;
        }
        else
        {
        }
        // Links the spawned head to the entity id given by the caller.
        headAll.transform.Find("head").gameObject.transform.GetComponent<head>().entityId = entityId;
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().skinName = skinName;
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().setBodyPrefabList(skinName);
        // The "name" child shows the PvP display name.
        headAll.transform.Find("name").gameObject.transform.GetComponent<HeadName>().setPvpName(headName);
        if(!isPlayer)
        {
            //* split enemy and otherPlayer head tag
            headAll.transform.Find("head").gameObject.transform.tag = "OtherPlayer";
        }
        

        //* add ai
        if (GameConfig.bTestAIPlayer)
        {
            // Unlike PvE, test AI here is CommonEnemyAI in every mode, with no detector children
            // and no change to the collider radius.
            headAll.AddComponent<CommonEnemyAI>();
        }

        //* add event mgr and input mgr
        headAll.transform.Find("head").gameObject.AddComponent<EventMgr>();
        headAll.transform.Find("head").gameObject.AddComponent<InputMgr>();

        // Order: add the starting length, then check_update_body sets up the body, then
        // update_snake_rank lets FightManager rank the new snake.
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().add_body_len(headAll, iBodyLen);

        //ini worm body info
        headAll.transform.Find("head").gameObject.transform.GetComponent<BodyManager>().check_update_body(headAll);

        //update head mgr skin head info
        FightManager._instance.update_snake_rank(headAll);

        return headAll;
    }

    // Update is called once per frame
    void Update () {
        
    }
}
