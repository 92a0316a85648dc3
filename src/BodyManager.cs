/*
 * Keeps a snake's chain of body segments, where index 0 of bodyList is this head object and each
 * later entry is a spawned segment. add_body_len and sub_body_len change the length.
 * check_update_body then grows or trims the tail to a count derived from bodyLen, and a two-second
 * timer rescales the head and segments as bodyLen rises. Each update, one of the two move methods
 * drags segments after the head, either along a recorded trail of head poses or by pulling each
 * segment toward its predecessor. Awake must run first so the head is already in bodyList when
 * segments are created.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;

public class BodyManager : MonoBehaviour {
    public GameObject defaultBodyPrefab;
    public List<GameObject> bodyList = new List<GameObject>();
    public int bodyLen = 0;
    private GameObject lastBody = null;
    public float scaleRate = 1.0f;
    private GameObject head= null;
    private Vector3 lastPos = new Vector3();
    private Vector3 lastDirection = new Vector3 ();
    private head headScript = null;
    public float iBodyRate = 0.5f; //身子和脑袋之间的大小比例.0.5 什么流氓的代码
    private float fLastBodyScale = 1.0f;


    public float iHeadObjRate = 1.0f; //脑袋相对人物的大小比例.1 最流氓的代码


    public List<GameObject> bodyPrefabList = new List<GameObject>();//身体的皮肤预制
    public string skinName = "red";

    /// <summary>
    /// Asks the Lua skinConfigData module for a skin's segment prefabs and copies them into
    /// bodyPrefabList; when Lua returns null or an empty list, the method logs and returns, so
    /// bodyPrefabList keeps its previous contents.
    /// </summary>
    public void setBodyPrefabList(string skinName)
    {
        LuaEnv luaenv = LuaEnvMgr.get_instance() as LuaEnv;
        luaenv.DoString("require('skinConfigData')");
        var skinConfigData = luaenv.Global.Get<IskinConfigData>("skinConfigData");
        List<GameObject> plist = skinConfigData.getBodyPrefabList(skinName);
        if (plist == null || plist.Count <= 0)
        {
            plist = new List<GameObject>();
            plist.Add(defaultBodyPrefab);
            Debug.Log("未找到skinName : " + skinName + " 的bodyPrefabList" );
            return;
        }
        bodyPrefabList = new List<GameObject>();
        foreach (GameObject body in plist)
        {
            bodyPrefabList.Add(body.gameObject);
        }
        return;
    }

    /// <summary>
    /// Shape of the Lua table as bound through XLua; getBodyPrefabList maps a skin name to its
    /// prefab list.
    /// </summary>
    [CSharpCallLua]
    public interface IskinConfigData
    {
        List<GameObject> getBodyPrefabList(string skinName);
    }

    /// <summary>
    /// Starts the two-second rescale timer and registers with AllBodyManager; iBodyScale starts at
    /// the unscaled segment ratio, so segments created before the first rescale use that ratio.
    /// </summary>
    void Start () {
        this.InvokeRepeating ("countTimeRepeat", 2.0f, 2.0f); 
        headScript = this.transform.GetComponent<head> ();
        iBodyScale = iBodyRate;
        fLastBodyScale = 1.0f;
        AllBodyManager.add_all_body_man (this);
	}

    /// <summary>
    /// Maps bodyLen to a growth factor in three linear pieces that meet at 2000 (1.5), 6000 (2.0)
    /// and 20000 (3.0), capped at 3.0; for example, bodyLen 4000 gives 1.5 + 2000/8000 = 1.75.
    /// Changes of 0.01 or less are ignored, so small length changes do not touch every segment's
    /// transform.
    /// </summary>
    private void countTimeRepeat(){
        float fScale = 1;
        if (this.head == null) {
            return;
        }
        if (bodyLen < 2000) {
            fScale = 1.0f + bodyLen / 4000.0f;
        } else if (bodyLen < 6000) {
            fScale = 1.5f + (bodyLen-2000) / 8000.0f;
        }else if (bodyLen < 20000) {
            fScale = 2.0f + (bodyLen-6000) / 14000.0f;
        } else {
            fScale = 3.0f;
        }

        if (Mathf.Abs (fLastBodyScale - fScale) <= 0.01f) {
            return ;
        }
        fLastBodyScale = fScale;
        // The head's parent is scaled by the head ratio times the factor, while segments get
        // iBodyRate times the factor; index 0 is the head itself, so the loop starts at 1.
        this.head.transform.parent.localScale = new Vector3 (iHeadObjRate * fScale, iHeadObjRate * fScale, iHeadObjRate * fScale);
        iBodyScale = iBodyRate * fScale;
        for (int i = 1; i < bodyList.Count; ++i) {
            bodyList[i].transform.localScale = new Vector3 (iBodyScale,iBodyScale,iBodyScale);
        }
    }

    public float getLastBodyScale(){
        return fLastBodyScale;
    }

    /// <summary>
    /// Makes this object both index 0 of bodyList and the current tail before Start runs or any
    /// segment is created.
    /// </summary>
    void Awake(){
        lastBody = this.transform.gameObject;
        bodyList.Add (lastBody);
        this.head = this.transform.gameObject;
        lastDirection = transform.up;
        lastPos = transform.position;
    }

    private void update_scale_rate(){
        scaleRate = 1.0f + bodyLen /10000.0f;
    }

    /// <summary>
    /// Adds to the length with no upper bound and reports the new total to InputMgr; with a null
    /// headAllObj the length still changes but nothing is reported.
    /// </summary>
    public void add_body_len(GameObject headAllObj,int num){
        bodyLen += num;

        if(headAllObj == null){
            Debug.Log ("add error info");
            return ;
        }
        this.transform.GetComponent<InputMgr> ().setPlayerLen (headAllObj,bodyLen);
    }

    /// <summary>
    /// Works like add_body_len but floors bodyLen at GameConfig.defaultBodyLen.
    /// </summary>
    public void sub_body_len(GameObject headAllObj,int num){
        bodyLen -= num;
        if (bodyLen < GameConfig.defaultBodyLen) {
            bodyLen = GameConfig.defaultBodyLen;
        }
        if(headAllObj == null){
            Debug.Log ("sub error info");
            return ;
        }
        this.transform.GetComponent<InputMgr> ().setPlayerLen (headAllObj,bodyLen);
    }

    /// <summary>
    /// The target segment count is len / 6 / sqrt(1 + len/1000), truncated, so segments grow more
    /// slowly than length: 3000 gives 500 / 2 = 250 segments.
    /// </summary>
    private int get_shoud_body_count(int iLen){
        float fCount = 0;
        fCount = iLen / 6.0f / Mathf.Pow (1.0f + iLen / 1000.0f, 0.5f);
        return (int)fCount;
    }

	/// <summary>
	/// Compares the target count with the segments present (bodyList.Count minus the head) and
	/// creates or destroys the difference at the tail; for example, 11 entries and a target of 13
	/// adds 3.
	/// </summary>
	public  void check_update_body(GameObject headObj) {
        int iAdd = 0;
        int iSub = 0;
        float fBodyLen1 = GameConfig.len2Body;

        int iShouldBodyCount = this.get_shoud_body_count(bodyLen);


        if (iShouldBodyCount > bodyList.Count-1) {
            iAdd = iShouldBodyCount - bodyList.Count +1;
            for (int i = 0; i < iAdd; ++i) {
                this.createBody (headObj);
            }
        } else if (iShouldBodyCount < bodyList.Count-1) {
            // iCount is captured before removal; each destroyBody removes the current last entry,
            // so iCount-1-i keeps pointing at the new tail.
            int iCount = bodyList.Count;
            iSub = iCount - 1 - iShouldBodyCount;
            for (int i = 0; i < iSub; ++i) {
                GameObject tmpBody = bodyList [iCount - 1 - i];
                this.destroyBody (tmpBody);
            }
        } 

	}

    /// <summary>
    /// Removes a segment and makes the new last entry the tail; bodyList must still hold at least
    /// the head afterwards.
    /// </summary>
    public void destroyBody(GameObject body){
        bodyList.Remove(body);
        lastBody = bodyList[bodyList.Count - 1];
        Destroy(body);
    }

    /// <summary>
    /// Each new segment spawns at the current tail's position and facing, is linked to it through
    /// body.last, and is numbered with the index it will occupy.
    /// </summary>
    public void createBody(GameObject headObj){
        GameObject lastObj1 = bodyList[bodyList.Count-1] as GameObject;
        if (bodyPrefabList.Count <= 0) {
            bodyPrefabList.Add(defaultBodyPrefab);
            Debug.Log("找不到bodyPrefab,添加默认的prefab");
        } 
        // Prefabs cycle by segment index, so a skin with 3 prefabs repeats a 3-segment pattern; an
        // empty list first receives defaultBodyPrefab so the modulo never divides by zero.
        GameObject bodyPrefab = bodyPrefabList[(bodyList.Count) % (bodyPrefabList.Count)]; 
        lastBody = GameObject.Instantiate (bodyPrefab ,bodyList[bodyList.Count-1].transform.position, Quaternion.identity) as GameObject;
        lastBody.transform.localScale = new Vector3 (iBodyScale, iBodyScale, iBodyScale);


        lastBody.gameObject.GetComponent<body> ().last = bodyList [bodyList.Count - 1];
        lastBody.gameObject.GetComponent<body> ().num = bodyList.Count;
        lastBody.gameObject.GetComponent<body> ().headObj = headObj;
        lastBody.transform.up = lastObj1.transform.up;
        // Sorting order drops by one per index, so segments nearer the head draw on top of later
        // ones.
        lastBody.transform.Find ("bodybg").GetComponent<SpriteRenderer> ().sortingOrder = 10000 - bodyList.Count;


        bodyList.Add (lastBody);
        if (this.transform.tag == "Player") {
            //如果显示了新角色.不再移除.像吃掉的这种都是移除的
            DontDestroyOnLoad(lastBody);
            FightManager.add_unload_body(lastBody);
        }
    }

    /// <summary>
    /// Turns a dead snake into scattered remains: segments are marked dead, optionally reskinned as
    /// food, jittered and clamped 0.2 inside the map bounds, and the head's parent is destroyed;
    /// walking from the tail leaves index 0 for last.
    /// </summary>
    public void random_all_body(){
        bodyLen = 0;
        for (int i = bodyList.Count-1; i >=0; --i) {
            GameObject body = bodyList[i];
            if (i == 0) {
                Destroy (body.transform.parent.gameObject);
            } else {
                float iXOrigRate = body.GetComponent<global::body>().iXOrigRate;
                float iYOrigRate = body.GetComponent<global::body>().iYOrigRate;
                body.GetComponent<global::body>().isDie = true;
                if(FoodSpawn._instance != null && FoodSpawn._instance.arrLingShiFood.Length>0){
                    body.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
                    SphereCollider collier = body.gameObject.GetComponent<SphereCollider>();
                    collier.radius = 0.24f;
                    body.transform.Find("bodybg").GetComponent<SpriteRenderer>().sprite = FoodSpawn._instance.get_random_lingshi_sprite();
                    body.transform.Find("bodybg").transform.localScale = new Vector3(FoodSpawn.fDieBody2LingShiRate,FoodSpawn.fDieBody2LingShiRate,FoodSpawn.fDieBody2LingShiRate);
                }
                // Two random offsets of up to 0.2 each are applied, so a segment can move up to
                // 0.4 per axis before clamping.
                body.transform.position = new Vector2 (body.transform.position.x + Random.Range (-0.2f, 0.2f), body.transform.position.y + Random.Range (-0.2f, 0.2f));
                Vector2 pos = new Vector2 (body.transform.position.x + Random.Range (-0.2f, 0.2f), body.transform.position.y + Random.Range (-0.2f, 0.2f));
                if (pos.x > GameConfig.maxX - 0.2f ) {
                     pos.x = GameConfig.maxX - 0.2f;
                } else if (pos.x < GameConfig.minX + 0.2f ) {
                    pos.x = GameConfig.minX + 0.2f;
                }

                if (pos.y > GameConfig.maxY - 0.2f ) {
                    pos.y = GameConfig.maxY - 0.2f;
                } else if (pos.y < GameConfig.minY + 0.2f ) {
                    pos.y = GameConfig.minY + 0.2f;
                }

                body.transform.position = pos;
            }
        }
    }

    public GameObject get_last_body(){
        return lastBody;
    }

    /// <summary>
    /// One recorded head sample, holding its position and facing.
    /// </summary>
    private class NodeDesc{
        public Vector2 vPos;
        public Vector2 vUpDir;
    } 

    /// <summary>
    /// Trail of head samples, newest first, trimmed after each path move update.
    /// </summary>
    private LinkedList<NodeDesc> arrPath = new LinkedList<NodeDesc> ();
    
	/// <summary>
	/// Pushes the head's current pose onto arrPath, then places segment i on the sample i *
	/// GameConfig.iBodyPathDis from the front, so segments retrace the head's track.
	/// </summary>
	public void manager_move_update_by_tcsdzz() {
        if (this.head == null) {
            return;
        }

        //压力测试
        if (this.transform.tag == "Player") {
            if (FightManager.bPlayerStopMoveFlag) {
                return;
            }
        }

        if (headScript.iGameOver) {
            return;
        }

        if (bodyList.Count<=0) {
			return;
		}
       
        // Above 1.5 times base speed, an extra sample one fixed step behind the head at base speed
        // is inserted, so the trail gains two samples per update.
        if (headScript.speed > GameConfig.speed *1.5f) {
            Vector2 vCurPos = this.transform.position;
            Vector2 vCurUp = this.transform.up;
            Vector2 vLastPos = vCurPos - vCurUp * Time.fixedDeltaTime * GameConfig.speed;
            NodeDesc desc = new NodeDesc();
            desc.vPos = vCurPos;
            desc.vUpDir = vCurUp;
            NodeDesc desc2 = new NodeDesc();
            desc2.vPos = vLastPos;
            desc2.vUpDir = vCurUp;
            arrPath.AddFirst(desc2);
            arrPath.AddFirst(desc);
        } else{
            Vector2 vCurPos = this.transform.position;
            Vector2 vCurUp = this.transform.up;
            NodeDesc desc = new NodeDesc();
            desc.vPos = vCurPos;
            desc.vUpDir = vCurUp;
            arrPath.AddFirst(desc);
        }

        int iLink = 0;
        int iBodyIndex = 1;
        int iBodyNodeLen = bodyList.Count;
        int iPathLen = bodyList.Count * GameConfig.iBodyPathDis;

        bool bBodyNodeLess = false;
        // On long snakes only some segments get a new facing each call: all of them when there are
        // at most 120 entries; otherwise the first 20 plus those whose (index-20) % iStep equals a
        // per-call random value. With 520 entries iStep is 5, so about a fifth of the later
        // segments turn per call, while every segment's position is updated.
        int iStep = (iBodyNodeLen -20)/100;
        int iVit = Random.Range(0,iStep);

        if (iBodyNodeLen <= 120) {
            bBodyNodeLess = true;
        }

        foreach (var node in arrPath) {
            iLink++;
            // iLink stays below bodyList.Count * iBodyPathDis, so iBodyIndex never passes the last
            // segment; while the trail is still shorter, tail segments stay where they are.
            if (iLink >= iPathLen) {
                break;
            }

            if (iBodyIndex * GameConfig.iBodyPathDis == iLink) {
                if (bBodyNodeLess) {
                     bodyList[iBodyIndex].transform.up = node.vUpDir; //更新方向
                }else if (iBodyIndex <= 20) {
                    bodyList[iBodyIndex].transform.up = node.vUpDir; //更新方向
                } else if ((iBodyIndex-20) % iStep == iVit) {
                    bodyList[iBodyIndex].transform.up = node.vUpDir; //更新方向
                }

                bodyList[iBodyIndex].transform.position = node.vPos; //更新位置
                iBodyIndex++;
            }
        }

        // Keeps ten spare samples beyond what the current segments use.
        int iRemoveCount = arrPath.Count - iPathLen - 10;
        if (iRemoveCount <= 0) {
            return;
        }
        for (int i = 0; i<iRemoveCount; ++i) {
            arrPath.RemoveLast();
        }
    }

    /// <summary>
    /// Overwritten in Start with iBodyRate, then rescaled by countTimeRepeat.
    /// </summary>
    private float iBodyScale = 0.65f;

    private float iUpdateDirClock = 0.0f;
    private float iClockSum = 0.0f;
    /// <summary>
    /// Distance-based alternative to the path mover: each segment is pulled toward its predecessor
    /// until the two are exactly GameConfig.minBodyDistance apart.
    /// </summary>
    public void manager_move_update() {
		iClockSum+= Time.deltaTime;
        if (this.head == null) {
			return;
		}
        //压力测试
        if (this.transform.tag == "Player") {
            if (FightManager.bPlayerStopMoveFlag) {
                return;
            }
        }
        if (headScript.iGameOver) {
            return;
        }


        bool bUpdateDir = false;
		float fSpeed = headScript.speed;//参数的是头的发送给身子的速度值
		// Facing is refreshed once per time needed to cover one minBodyDistance at the current
		// speed; for example, a distance of 0.2 at speed 4 refreshes every 0.05 seconds.
		iUpdateDirClock=GameConfig.minBodyDistance/fSpeed;//长度除于速度等于时间
        if (iClockSum >= iUpdateDirClock) {
            bUpdateDir = true;
            iClockSum = 0.0f;
        }

        float iBodyDistance = 1.0f;
        for (int i = 1; i < bodyList.Count; ++i) {
            iBodyDistance = Vector2.Distance (bodyList[i-1].transform.position, bodyList[i].transform.position) / GameConfig.minBodyDistance;
            // The first segment already within minBodyDistance of its predecessor ends the update
            // for itself and every segment behind it.
            if (iBodyDistance <= 1.0f) {
                return;
            }

            if (bUpdateDir) {
                Vector2 dir = bodyList [i - 1].transform.position - bodyList [i].transform.position;
                bodyList [i].transform.up = dir;
            }
			// With ratio r = distance / minBodyDistance, lerping by 1 - 1/r leaves exactly
			// minBodyDistance; r = 1.25 gives t = 0.2 and a remaining gap of 0.8 * 1.25 = 1.0
			// minBodyDistance.
			bodyList[i].transform.position = Vector3.Lerp(bodyList[i].transform.position,bodyList[i-1].transform.position, 1.0f-1.0f/iBodyDistance);
		}
	}

    /// <summary>
    /// Snaps every segment onto the head's parent position, collapsing the chain onto one point.
    /// </summary>
    public void forceMove(){
        if (this.head == null) {
            return;
        }
        for (int i = 1; i < bodyList.Count; ++i) {
            bodyList[i].transform.position = this.head.transform.parent.position;
        }
    }
}
