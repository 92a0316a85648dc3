/*
 * Builds the sky-mode track ahead of the snake head and recycles it behind, moving forward along
 * z. Each round seeds a list of layout ids (arrConfig) from the player's skill level and keeps
 * topping it up with random ids. Every Update walks that list, expands each id through
 * SkyModePrefabConfig.dictConfigData into rows of cells, and places ground, food, obstacles and
 * edge tiles until rows reach iCreateDis units ahead. Every object goes through createObj, which
 * reuses a pooled object of the same ObjType before instantiating one. Objects stay in dictShowObj
 * until they fall iDestroyDis units behind the head, then recyleObj moves them to dictCacheObj.
 * Rows are only streamed, started and removed after setSnakeHead has been given a head.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The two dictionaries hold exactly the five ObjType keys, so createObj and recyleObj can index
/// them directly for those types.
/// </summary>
public class SkyModeGenerator : MonoBehaviour {
    // 物体缓存池
    private Dictionary<ObjType, List<GameObject>> dictCacheObj = new Dictionary<ObjType, List<GameObject>>() {
        { ObjType.Empty, new List<GameObject>()},
        { ObjType.Ground, new List<GameObject>()},
        { ObjType.Food, new List<GameObject>()},
        { ObjType.Obs, new List<GameObject>()},
        { ObjType.Jump, new List<GameObject>()},
    };

    // 显示的物体, 这里只管理会动态销毁和复用的物体
    private Dictionary<ObjType, List<GameObject>> dictShowObj = new Dictionary<ObjType, List<GameObject>>() {
        { ObjType.Empty, new List<GameObject>()},
        { ObjType.Ground, new List<GameObject>()},
        { ObjType.Food, new List<GameObject>()},
        { ObjType.Obs, new List<GameObject>()},
        { ObjType.Jump, new List<GameObject>()},
    };

    /// <summary>
    /// createObj instantiates these prefabs only when the pool for the matching type is empty, and
    /// parents each new instance to this generator's transform.
    /// </summary>
    public GameObject groundPrefab;
    public GameObject foodPrefab;
    public GameObject ObstaclePrefab;
    public GameObject emptyPrefab;
    public GameObject jumpGroundPrefab;

    /// <summary>
    /// Assigned in Awake, so if several generators exist, the last one to wake is the one reachable
    /// here.
    /// </summary>
    public static SkyModeGenerator _instance;
    
    /// <summary>
    /// checkRemoveObj recycles an object once its z is at or below head z minus this value.
    /// </summary>
    private static int iDestroyDis = 10;   // unity单位
    /// <summary>
    /// needCreateLine keeps building rows while the row index is at most head z plus this value.
    /// </summary>
    private static int iCreateDis = 30;    // unity单位
    /// <summary>
    /// checkBeginMove starts an obstacle's motion once its z is within this distance ahead of the
    /// head.
    /// </summary>
    private static int iMoveDis = 6;   // 一次启动所有Obs动作的距离
    /// <summary>
    /// checkDetroyObjForRelive recycles active obstacles up to this far ahead of the head.
    /// </summary>
    private static int iReliveClearDis = 20;  //复活时依然存活的障碍清理距离

    /// <summary>
    /// This is the cell count per row, and cells are centred on x = 0 at kdx - iXcnt/2 + 0.5. With
    /// iXcnt 5, columns 0..4 map to x -2..2.
    /// </summary>
    private int iXcnt;


    // 当前头部实例
    private GameObject snakeHead;

    // 关卡配置数据
    private static ArrayList arrSimpleConfig = new ArrayList(){2, 13, 14, 26};
    /// <summary>
    /// checkInitConfig draws uniformly from this list, with repeats allowed.
    /// </summary>
    private static ArrayList arrAllConfig = new ArrayList(){2, 3, 4, 5, 6, 7, 8, 9, 10,
        11, 12, 13, 14, 15, 16, 17, 18, 19, 20,
        21, 22, 23, 24, 25, 26}; //所有配置

    /// <summary>
    /// addEasyConfig draws from a copy of this list, so one call adds no id twice.
    /// </summary>
    private static ArrayList arrEasyFloorConfig = new ArrayList(){3, 4, 5, 6, 7, 18, 19};   //简单的配置
    
    // 地图数据, 表示预生成出来的地图, 需要根据配置表来生成
    private ArrayList arrConfig;
    // 缓存最后初始化的那一行，为了扩展配置时用
    private int iLastInitLine;
    // 最后实例化的配置行
    private int iLastPrefabIndex = -1;

    /// <summary>
    /// readyAgain reads NewbeeControl._instance in beginInitItem, so that instance must already
    /// exist when Start runs.
    /// </summary>
    void Start() {
        readyAgain();
    }

    void Awake() {
        _instance = this;
    }

    /// <summary>
    /// beginInitItem replaces these seeds before any row is built from arrConfig.
    /// </summary>
    public SkyModeGenerator() {
        iXcnt = SkyModeGameConfig.iXcnt;
        arrConfig = new ArrayList() { 1, 1, 1};
        iLastInitLine = -1;
    }

    public void setSnakeHead(GameObject head) {
        snakeHead = head;
    }

    // 开一局
    public void readyAgain() {
        // 清除显示的对象
        destoryAllItem();
        // 先初始化起始的3行地板
        initDefaultGround();
        // 再依次前进
        beginInitItem();
    }

    /// <summary>
    /// Fills full rows at z -3, -2 and -1, so the ground is continuous up to the first streamed row
    /// at z 0.
    /// </summary>
    private void initDefaultGround() {
        for (int iZ = -3; iZ < 0; iZ++) {
            for (int iX = 0; iX < iXcnt; iX++) {
                createGround(iX - iXcnt / 2f + 0.5f, iZ);
            }
        }
    }

    /// <summary>
    /// A pooled object is taken from index 0, moved to pos and reactivated. Otherwise a new one is
    /// instantiated. In both cases it is recorded in dictShowObj so the removal passes can find it.
    /// </summary>
    private GameObject createObj(ObjType type, Vector3 pos) {
        GameObject obj = null;

        // 缓存池中有， 则先取缓存池的
        if (!dictCacheObj.ContainsKey(type)) {
            Debug.Log("输入参数type错误: " + type.ToString());
            return obj;
        }

        // Only the position is reset here; the pooled object keeps the parent and rotation it
        // already had.
        if (dictCacheObj[type].Count > 0) {
            obj = dictCacheObj[type][0];
            dictCacheObj[type].Remove(obj);

            obj.transform.position = pos;
        }else if(type == ObjType.Empty){
            obj = GameObject.Instantiate(emptyPrefab,  
                                        pos,
                                        Quaternion.identity,
                                        this.transform);
        } else if (type == ObjType.Ground) {
            obj = GameObject.Instantiate(groundPrefab, 
                                        pos, 
                                        Quaternion.identity, 
                                        this.transform);
        } else if (type == ObjType.Food) {
            obj = GameObject.Instantiate(foodPrefab, 
                                        pos, 
                                        Quaternion.identity, 
                                        this.transform);
        } else if (type == ObjType.Obs) {
            obj = GameObject.Instantiate(ObstaclePrefab, 
                                        pos, 
                                        Quaternion.identity, 
                                        this.transform);
        } else if (type == ObjType.Jump) {
            obj = GameObject.Instantiate(jumpGroundPrefab,
                                        pos,
                                        Quaternion.identity,
                                        this.transform);
        } else { 
            obj = null;
        }
        
        // Pooled objects were deactivated by recyleObj, so reactivating them is what makes them
        // visible again.
        obj.SetActive(true);

        dictShowObj[type].Add(obj);

        return obj;
    }

    /// <summary>
    /// Sends every shown object back to the pool and empties the shown lists.
    /// </summary>
    private void destoryAllItem() {
        // recyleObj is called with false because removing from a list during foreach would break
        // the enumeration; each list is cleared afterwards instead. Null entries are dropped
        // without pooling.
        foreach(KeyValuePair<ObjType, List<GameObject>> kv in dictShowObj){
            if (kv.Value.Count > 0) {
                foreach (GameObject obj in kv.Value) {
                    if (obj != null) {
                        recyleObj(kv.Key, obj, false);
                    }
                }
                kv.Value.Clear();
            }
        }
    }

    // 按规则动态频繁处理配置列表，保证配置列表剩余长度>10
    private void checkInitConfig() {
        // This tops the list up when at most 9 ids remain after the last built one. Example:
        // iLastPrefabIndex 5 and Count 15 gives 15 <= 15, so 10 ids are added and Count becomes
        // 25.
        if (arrConfig.Count <= iLastPrefabIndex + 10) {
            for (var i = 0; i < 10; i++) {
                var c = arrAllConfig.Count;
                arrConfig.Add(arrAllConfig[Random.Range(0, c)]);
            }
        }
    }

    // easy等级已决定会出现引导气泡时，配置列表增加相应数量的简单配置
    public void addEasyConfig(int iCnt) {
        // Because picks are removed from the copy, one call adds at most 7 ids. Callers pass Count
        // - 1, which gives 6 distinct ids out of 7.
        ArrayList arrEasy = new ArrayList(arrEasyFloorConfig);
        for (int i = 0; i < iCnt; i ++) {
            if (arrEasy.Count == 0) {
                break;
            }
            var iEasyIndex = Random.Range(0, arrEasy.Count);
            arrConfig.Add(arrEasy[iEasyIndex]);
            arrEasy.RemoveAt(iEasyIndex);
        }
    }

    // 预设初始障碍物路径
    private void beginInitItem() {
        // The skill tiers work as follows. At 0.1 or less: a fixed guided start plus two easy
        // batches of 6. At 0.25 or less: an even chance of {1, 2} or the guided start, plus 6 easy
        // ids. At 0.55 or less: {1} plus 6 easy ids. At 1 or less: {1} plus 2 distinct easy ids.
        // Above 1: only {1}.
        float fLevel = NewbeeControl._instance.getPlayerSkillLevel(GameConfig.pveSkyMode);
        arrConfig = new ArrayList() { 1 };  // 重来后先出来一个空地当起始地
        if (fLevel <= 0.1) {
            arrConfig = new ArrayList() { 1, 14, 13, 26 };  // 前两组随机出来引导配置+3步全新手简单配置
            addEasyConfig(arrEasyFloorConfig.Count - 1);
            addEasyConfig(arrEasyFloorConfig.Count - 1);
        } else if (fLevel <= 0.25) {
            float bRandom = Random.Range(0f, 1f);
            if (bRandom <= 0.5f) {
                arrConfig = new ArrayList() { 1, 2 };
            } else {
                arrConfig = new ArrayList() { 1, 14, 13, 26 };
            }
            addEasyConfig(arrEasyFloorConfig.Count - 1);    // 之后追加6个非指导简单配置
        } else if (fLevel <= 0.55) {
            addEasyConfig(arrEasyFloorConfig.Count - 1);
        } else if (fLevel <= 1f) {
            var arrEasy = new ArrayList(arrEasyFloorConfig);
            for (var i = 0; i < 2; i ++) {
                var iEasyIndex = Random.Range(0, arrEasy.Count);
                arrConfig.Add(arrEasy[iEasyIndex]);
                arrEasy.RemoveAt(iEasyIndex);
            }
        }
        checkInitConfig();  // 再追加满足后续障碍物路径生成的配置讯号
        
        // Resetting both counters makes checkCreateObj restart at arrConfig[0] and place the first
        // streamed row at z 0.
        iLastInitLine = -1;
        iLastPrefabIndex = -1;
    }

    /// <summary>
    /// The row index is used directly as a z position. Example: with the head at z 12.4, rows up to
    /// 42 are built.
    /// </summary>
    bool needCreateLine(int line) {
        if (line <= snakeHead.transform.position.z + iCreateDis) {
            return true;
        }
        return false;
    }

    // 每隔一段距离，就初始化存放固定长度的行数
    void checkCreateObj() {
        if (snakeHead == null) {
            return;
        }

        checkInitConfig();  // 每一次检测产生都会动态频繁处理配置列表，保证配置列表剩余长度>10
        
        // Each layout id maps to a list of rows, and each row is an array of PT cells across the
        // track.
        Dictionary<int, List<PT[]>> dictData = SkyModePrefabConfig.dictConfigData;

        // 根据预生成的地图数据来判断，每一行的物体的种类
        for (int idx = iLastPrefabIndex + 1; idx < arrConfig.Count; idx ++) {
            if (!needCreateLine(iLastInitLine + 1)) {
                break;
            }

            // The index is recorded before the key check, so an id missing from dictData is
            // skipped once and never retried.
            iLastPrefabIndex = idx;

            if (!dictData.ContainsKey((int)arrConfig[idx])) {
                Debug.Log("障碍配置参数错误: " + idx.ToString() + " 数据: " + arrConfig.ToString());
                continue;
            }

            // 根据障碍的数据，按一定的频率来创建地块和障碍
            List<PT[]> item = dictData[(int)arrConfig[idx]];

            // Rows are read from last to first, so a layout's last entry becomes its nearest row,
            // and each row advances z by 1.
            for (int jdx = item.Count - 1; jdx >= 0; jdx --) {
                iLastInitLine ++;
                
                PT[] one = item[jdx];

                // 因为横向进行了扩展，所以横向数据位置需要偏移
                createEmpty(-iXcnt / 2f - 0.5f, iLastInitLine);
                createEmpty(iXcnt / 2f + 0.5f, iLastInitLine);

                // Food and every obstacle kind also get a ground tile beneath them, while Jump
                // cells get a jump tile instead of ground.
                for (int kdx = 0; kdx < one.Length; kdx ++) {
                    switch (one[kdx]) {
                        case PT.Ground:
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.Jump:
                            createJumpGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.Food:
                            createFood(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);                            
                            break;
                        case PT.Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.Default);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);                            
                            break;
                        case PT.Le_Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.Left);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.Ri_Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.Right);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.Up_Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.Up);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.R2L_Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.LoopRightLeft);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.L2R_Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.LoopLeftRight);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.L5R_Obs:
                            createObstacle(kdx - iXcnt / 2f + 0.5f, iLastInitLine, ObstacleStatus.LoopAllLine);
                            createGround(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        case PT.Empty:
                            createEmpty(kdx - iXcnt / 2f + 0.5f, iLastInitLine);
                            break;
                        // Any other PT value creates nothing, leaving that cell without a tile.
                        default:
                            break;
                    }
                }
            }
        }
    } 

    /// <summary>
    /// Tiles are placed at y -0.05, while food and obstacles are placed at y 0.25.
    /// </summary>
    void createEmpty(float iX, float iZ) {
        createObj(ObjType.Empty, new Vector3(iX, -0.05f, iZ));
    }

    void createGround(float iX, float iZ) {
        createObj(ObjType.Ground, new Vector3(iX, -0.05f, iZ));
    }

    void createJumpGround(float iX, float iZ) {
        createObj(ObjType.Jump, new Vector3(iX, -0.05f, iZ));
    }

    void createFood(float iX, float iZ) {
        createObj(ObjType.Food, new Vector3(iX, 0.25f, iZ));
    }

    /// <summary>
    /// Up obstacles start at y -0.25. Their motion raises them by 0.5, ending level with the others
    /// at 0.25.
    /// </summary>
    void createObstacle(float iX, float iZ, ObstacleStatus status) {
        GameObject obj = null;

        if (status == ObstacleStatus.Up) {
            obj = createObj(ObjType.Obs, new Vector3(iX, -0.25f, iZ));
        } else {
            obj = createObj(ObjType.Obs, new Vector3(iX, 0.25f, iZ));
        }

        // 设置障碍全局都自动移动，或局部的自动移动
        obj.GetComponent<SkyModeObstacleControl>().setStatus(status);
        // LoopAllLine obstacles start moving as soon as they are placed. The other kinds wait
        // until checkBeginMove finds them within iMoveDis.
        if (status == ObstacleStatus.LoopAllLine) {
            obj.GetComponent<SkyModeObstacleControl>().beginMove();
        }
    }

    /// <summary>
    /// The order is build ahead, then start nearby obstacles, then recycle what is behind.
    /// </summary>
    void Update() {
        if (snakeHead == null) {
            return;
        }

        checkCreateObj();

        checkBeginMove();

        checkRemoveObj();
    }

    // 复活然后刷新所有障碍
    public void checkDetroyObjForRelive() {
        // The check covers every active obstacle at or below head z + 20, so obstacles behind the
        // head are recycled too. The list entries are removed after the loop, because recyleObj
        // with false leaves the list untouched.
        if (snakeHead == null) {
            return;
        }
        // 检测远处的物体是否需要销毁
        if (!dictShowObj.ContainsKey(ObjType.Obs)) {
            return;
        }

        List<GameObject> toRemove = new List<GameObject>();

        int count = dictShowObj[ObjType.Obs].Count;
        for (int idx = 0; idx < count; idx ++) {
            GameObject obj = dictShowObj[ObjType.Obs][idx];
            if (obj != null && 
             obj.active && 
             obj.gameObject.transform.position.z <= snakeHead.transform.position.z + iReliveClearDis) {
                // 放到缓存池    前面需要清理显示队列，没有提供GameObject 扩展API
                recyleObj(ObjType.Obs, obj, false);
                toRemove.Add(obj);
            }
        }

        foreach (GameObject obj in toRemove) {
            dictShowObj[ObjType.Obs].Remove(obj);
        }
    }

    // 启动远处就已经有了的障碍物的摆动AI
    void checkBeginMove() {
        // This runs every frame for every near obstacle, including those already behind the head.
        // beginMove ignores repeat calls through bMove and vDir.
        if (snakeHead == null) {
            return;
        }
        if (!dictShowObj.ContainsKey(ObjType.Obs)) {
            return;
        }

        foreach(GameObject obj in dictShowObj[ObjType.Obs]) {
            if (obj != null && 
             obj.active && 
             obj.gameObject.transform.position.z <= snakeHead.transform.position.z + iMoveDis) {
                // 摆动
                obj.GetComponent<SkyModeObstacleControl>().beginMove();
            }
        }
    }

    void checkRemoveObj() {
        if (snakeHead == null) {
            return;
        }

        // 检测是否需要销毁
        foreach(KeyValuePair<ObjType, List<GameObject>> kv in dictShowObj){
            if (kv.Value.Count > 0) {
                
                // 这个列表用于移除已死的对象
                List<GameObject> toRemove = new List<GameObject>();
                
                // The count can be cached because the list is not changed until the second loop.
                int count = kv.Value.Count;
                for (int idx = 0; idx < count; idx ++) {
                    GameObject obj = kv.Value[idx];
                    if (obj != null && 
                        obj.active && 
                        obj.gameObject.transform.position.z <= snakeHead.transform.position.z - iDestroyDis) {
                        // 放到缓存池
                        recyleObj(kv.Key, obj, false);
                        toRemove.Add(obj);
                    }
                }

                // 循环外删除对象
                foreach (GameObject obj in toRemove) {
                    kv.Value.Remove(obj);
                }
            }
        }
    }

    // 对象转移到缓存池
    public void recyleObj(ObjType type, GameObject obj, bool bDel) {
        // Internal callers pass false because they are iterating dictShowObj[type] themselves and
        // remove the entry afterwards.
        if (bDel) {
            dictShowObj[type].Remove(obj);
        }
        
        if (type == ObjType.Obs) {
            // Clearing the obstacle's state makes a reused obstacle start from Default, not moving
            // and with zero direction, so beginMove can start it again after setStatus.
            obj.GetComponent<SkyModeObstacleControl>().clearStatus();
        }

        obj.SetActive(false);
        dictCacheObj[type].Add(obj);
    }
} // SkyModeGenerator
