/*
 * Steers an enemy in the royale mode by turning trigger contacts and timed checks into queued
 * events, then reacting to the most urgent ones. OnTriggerEnter (through royaleAI), checkOutScene,
 * checkInPoison and checkMentionPoison call addAIEvent, which keeps arrAIEventInfo ordered by
 * event type. On each AI tick, dealAllEvent drops expired events, getValidEvent picks at most two,
 * and dealAEvent sends each to a handler that may rewrite aiDir and extend aiRunEndTime. At the
 * end of every tick both values are pushed to the InputMgr on the child named head. Per-type
 * timing and gating come from the static dicAIET2Effect table.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoyaleEnemyAI : MonoBehaviour {

    /// <summary>
    /// Per-type tuning record, read only through getEventKeepTime, getEventRunTime, isEffectDir,
    /// isEffectRunOrItem, getResponseRate and getDealRepeat.
    /// </summary>
    private class EventEffect
    {
        /// <summary>
        /// Seconds an event stays queued before isEventTimeout drops it; getEventRunTime also adds
        /// fMinRunTime to it to get the run duration.
        /// </summary>
        public float fKeepTime { get; set; }                  //生效时间
        /// <summary>
        /// Every handler that writes aiDir, except runAttack, returns false without acting when
        /// this is false.
        /// </summary>
        public bool bDir { get; set; }                        //这个事件是否可以改变方向
        /// <summary>
        /// escape, runToEat and runToSafe also require this; getValidEvent compares it when
        /// choosing a second event.
        /// </summary>
        public bool bRunOrItem { get; set; }                  //这个事件 是可以回避还是可以使用道具
        /// <summary>
        /// A percentage that dealAEvent multiplies by RoyaleSpawn.fHardRate to get the chance of
        /// reacting at all.
        /// </summary>
        public int iResponseRate { get; set; }                //响应机率
        /// <summary>
        /// When true, getValidEvent may return an already handled event again, and addAIEvent
        /// inserts a new event of this type ahead of queued events of the same type.
        /// </summary>
        public bool bDealRepeat { get; set; }                 //处理事件的时候，是否可以重复
    }

    /// <summary>
    /// One queued event; getValidEvent sets bDealed to true only for the events it picked on its
    /// latest pass.
    /// </summary>
    public class AIEventInfo
    {
        public AIEventType aiType;
        /// <summary>
        /// Time.time at insertion; it is the base for both the timeout and the run end time.
        /// </summary>
        public float fHappenTime;
        /// <summary>
        /// Null for OutScene, InPoison and MentionPosion; handlers that need a target return false
        /// on null.
        /// </summary>
        public GameObject oHappenObj;
        public bool bDealed;
    }

    /// <summary>
    /// The numeric value is the priority: addAIEvent sorts the queue by it and getValidEvent acts
    /// on the lowest value first, so renumbering members changes behaviour.
    /// </summary>
    public enum AIEventType
    {
        OutScene = 1,                       //快出场地了
        LD_CollideStone = 2,                //碰到石头了  
        LD_LiveBody = 3,                    //碰到活着的人      
        LD_Player = 4,                      //碰到玩家            
        LD_Enemy = 5,                       //碰到敌人          
        LD_Detect = 6,                      //碰到侦察
        BatCome = 7,                        //普通蝙蝠冲过来了
        BombCome = 8,                       //普通炸弹冲过来了
        BD_Player = 9,                      //碰撞到玩家 正在使用道具        
        BD_Enemy = 10,                      //碰撞到敌人 正在使用道具    
        BD_BatCome = 11,                    //蝙蝠冲过来了  判断逃跑
        BD_Bomb = 12,                       //炸弹已投放
        BD_Fire = 13,                       //火星已投放
        InPoison = 14,                      //在毒圈里面了
        LD_Item = 15,                       //碰到道具了
        BD_Item = 16,                       //已经被砸到的道具
        LD_DieBody = 17,                    //碰到了死亡道具
        BD_DieBody = 18,                    //被死亡道具砸到了
        BD_LiveBody = 19,                   //被砸到了活着的人
        MentionPosion = 20,                 //要考虑毒圈了
        RD_Item = 21,                       //要去吃道具了

        LD_Grass = 22,
        RD_Player = 23,
        RD_Enemy = 24,
        LD_Food = 25,
    }

    /// <summary>
    /// Seconds between AI ticks; Update compares clock against it.
    /// </summary>
    float responseTime = 0.1f;

    List<float> arrLDFoodTime = new List<float>();
    /// <summary>
    /// Reset to zero rather than reduced by responseTime, so any overshoot is discarded: reaching
    /// 0.13 triggers a tick, and the next one needs a further 0.1 or more.
    /// </summary>
    float clock = 0.0f;
    
    /// <summary>
    /// Kept in ascending aiType order by addAIEvent and capped at 20 entries.
    /// </summary>
    List<AIEventInfo> arrAIEventInfo = new List<AIEventInfo>();
    float fLastCheckPoisonTime = 0;
    /// <summary>
    /// Unit heading that is sent to InputMgr every tick and kept unchanged when no handler writes
    /// it.
    /// </summary>
    Vector2 aiDir = new Vector2(1.0f, 0);

    /// <summary>
    /// Every declared AIEventType has an entry in dicAIET2Effect, so this fallback applies only to
    /// values outside the declared members.
    /// </summary>
    static EventEffect defaultEffect = new EventEffect()
    {
        bDir = true,
        bRunOrItem = false,
        fKeepTime = 0.2f,
        iResponseRate = 100,
        bDealRepeat = false
    };

    /// <summary>
    /// Every entry has bDir true and iResponseRate 100. BatCome keeps Bat.iRunTime minus
    /// fMinRunTime, so its run from calRunEndTime lasts exactly Bat.iRunTime, while BD_BatCome runs
    /// Bat.iRunTime plus fMinRunTime.
    /// </summary>
    static Dictionary<AIEventType, EventEffect> dicAIET2Effect = new Dictionary<AIEventType, EventEffect>()
    {
        {AIEventType.OutScene, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.LD_CollideStone, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.LD_Player, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.LD_Enemy, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.LD_LiveBody, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.LD_Detect, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.BatCome, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = Bat.iRunTime - fMinRunTime, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.BombCome, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.BD_BatCome, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = Bat.iRunTime, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.BD_Bomb, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.BD_Fire, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.InPoison, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 2.0f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.BD_Player, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.1f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.BD_Enemy, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.1f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.LD_Item, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 0.5f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.LD_DieBody, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 0.5f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.RD_Item, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.BD_Item, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.BD_DieBody, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.BD_LiveBody, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.4f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.MentionPosion, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.5f, iResponseRate = 100, bDealRepeat = true}},
        {AIEventType.LD_Food, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 0.1f, iResponseRate = 100, bDealRepeat = false}},

        {AIEventType.RD_Player, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 0.1f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.RD_Enemy, new EventEffect() { bDir = true , bRunOrItem = true, fKeepTime = 0.1f, iResponseRate = 100, bDealRepeat = false}},
        {AIEventType.LD_Grass, new EventEffect() { bDir = true , bRunOrItem = false, fKeepTime = 1.0f, iResponseRate = 100, bDealRepeat = false}},
    };
    

    //感知间隔，会比真正做出反应慢
    const float fMinRunTime = 2.0f;


	// Use this for initialization
	void Start () {
        // Each component is an integer from -5 to 4; if both are 0, the vector stays zero, because
        // Unity normalizes a near-zero vector to zero.
        aiDir = new Vector2(Random.Range(0, 10) - 5, Random.Range(0, 10) - 5).normalized;
        set_enemy_ai_direction();
        arrAIEventInfo.Clear();
        
        
    }

    /// <summary>
    /// Only calRunEndTime raises it, and only to a later time; set_enemy_run_end_time forwards it
    /// while it lies in the future.
    /// </summary>
    float aiRunEndTime = 0.0f;             //ai的有向跑到什么时候

    private void Update()
    {
        // Outside the royale mode the component does nothing, and aiDir is not pushed either.
        if (FightManager.mode != GameConfig.pveRoyaleMode)
            return;

        // With responseTime 0.1 and 60 frames per second, a tick runs about every seventh frame.
        clock += Time.deltaTime;
        if (clock <= responseTime)                       //如果没到判断时间还是返回
            return;
        else
            clock = 0.0f;

        checkOutScene();

        // The poison check interval shrinks with the poison turn: turn 0 gives 2 seconds, turn 3
        // gives 0.5 seconds.
        if (Time.time > fLastCheckPoisonTime + 2.0f / (RoyaleSpawn.iPoisonTurn + 1))
        {
            // The MentionPosion check only runs while the enemy is inside the safe area.
            if (!checkInPoison())
                checkMentionPoison();

            fLastCheckPoisonTime = Time.time;
        }

        dealAllEvent();                                     //判断所有事件然后做出反应

        // Pushed even when no event ran, so InputMgr keeps receiving the last heading.
        set_enemy_ai_direction();
        set_enemy_run_end_time();
        
        
    }

    /// <summary>
    /// Expired events are first collected and then removed, because removing from a List during its
    /// own foreach throws.
    /// </summary>
    private void dealAllEvent()
    {
        // 以防止有什么事件影响动作判断， 星星只时判断前面两个动作就可以了
        List<AIEventInfo> arrTimeOutList = new List<AIEventInfo>();
        foreach (AIEventInfo tmpAIEI in arrAIEventInfo)
        {
            if (isEventTimeout(tmpAIEI))
                arrTimeOutList.Add(tmpAIEI);
        }
        foreach (AIEventInfo tmpAIEI in arrTimeOutList)
            arrAIEventInfo.Remove(tmpAIEI);


        
        if (arrAIEventInfo.Count <= 0)
            return;

        // getValidEvent returns at most two events, and they are handled in order, so the second
        // handler's aiDir overwrites the first one's.
        List<AIEventInfo> arrValidEvent = getValidEvent();
        foreach (AIEventInfo tmpAIEI in arrValidEvent)
        {
            dealAEvent(tmpAIEI);
        }
    }

    /// <summary>
    /// Only objects tagged usedItem count. It checks for Bat, then Fire, then Bomb, and uses the
    /// bFromPlayer flag of the first component found; any other object returns false.
    /// </summary>
    private bool isFromPlayerUserItem(AIEventInfo AIEI)
    {
        if (AIEI.oHappenObj == null)
            return false;

        if (AIEI.oHappenObj.gameObject.tag != "usedItem")               //如果不是已经投出的道具 则返回
            return false;

        GameObject tmpGO = AIEI.oHappenObj.gameObject;
        Bat tmpB = tmpGO.GetComponent<Bat>();
        Fire tmpF = tmpGO.GetComponent<Fire>();
        Bomb tmpBo = tmpGO.GetComponent<Bomb>();

        if (tmpB != null)
            return tmpB.bFromPlayer;
        else if (tmpF != null)
            return tmpF.bFromPlayer;
        else if (tmpBo != null)
            return tmpBo.bFromPlayer;

        return false;
    }

    private bool needDealEventForPlayer(AIEventInfo AIEI)
    {
        // Only these three types are filtered here; items thrown by the player are answered with a
        // chance of getCurResponsePlayerRate percent, so a rate of 30 passes on rolls 0 to 29.
        if (AIEI.aiType == AIEventType.BD_BatCome
            || AIEI.aiType == AIEventType.BD_Bomb
            || AIEI.aiType == AIEventType.BD_Fire)
        {
            if (!isFromPlayerUserItem(AIEI))
                return true;
            
            if (Random.Range(0, 100) < RoyaleSpawn._instance.getCurResponsePlayerRate())                      //如果是玩家投出的则按概率响应
                return true;

            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Applies two random gates and then dispatches by type; many branches chain
    /// needUseItemToTarget, useItem, runAttack and leaveTarget.
    /// </summary>
    private void dealAEvent(AIEventInfo AIEI)
    {
        // Random.Range(0, 100) yields 0 to 99, so if fHardRate times the rate is 60, the event is
        // handled on 60 of 100 rolls.
        if (Random.Range(0, 100) >= RoyaleSpawn.fHardRate * getResponseRate(AIEI.aiType))
            return;

        if (!needDealEventForPlayer(AIEI))
            return;

        switch (AIEI.aiType)
        {
            case AIEventType.OutScene:
                // 离边缘太近,直接跑向中央
                walkToSafeCenter(AIEI);
                break;

            case AIEventType.LD_Detect:
                // The break only happens when useItem fails and runAttack succeeds; when no item
                // is needed, or useItem succeeds, control reaches leaveTarget, which replaces
                // aiDir.
                if (needUseItemToTarget(AIEI))
                {
                    if (!useItem(AIEI))
                    {
                        if (runAttack(AIEI))
                            break;
                    }
                }
                leaveTarget(AIEI);
                break;

            case AIEventType.LD_Player:
            case AIEventType.LD_Enemy:
                if (needUseItemToTarget(AIEI))
                {
                    if (!useItem(AIEI))
                    {
                        if (runAttack(AIEI))
                            break;
                    }
                }
                leaveTarget(AIEI);
                break;

            case AIEventType.LD_LiveBody:
            case AIEventType.BD_LiveBody:
                leaveTarget(AIEI);
                break;

            case AIEventType.LD_CollideStone:
                leaveTarget(AIEI);
                break;

            case AIEventType.BatCome:
            case AIEventType.BombCome:
            case AIEventType.BD_BatCome:
            case AIEventType.BD_Bomb:
                escape(AIEI);
                break;

            case AIEventType.BD_Fire:
                leaveTarget(AIEI);
                break;

            case AIEventType.InPoison:
                runToSafe(AIEI);
                break;

            case AIEventType.BD_Player:
            case AIEventType.BD_Enemy:
                // needUseItemToTarget has no branch for BD_Player or BD_Enemy and returns false
                // for them, so this block does not act for these two types.
                if (needUseItemToTarget(AIEI))
                {
                    if (!useItem(AIEI))
                    {
                        runAttack(AIEI);
                    }
                }
                break;

            case AIEventType.LD_Item:
            case AIEventType.BD_Item:
            case AIEventType.LD_DieBody:
            case AIEventType.BD_DieBody:
                // Runs toward the target, so the table entry must have bRunOrItem true, as it does
                // for all four types.
                runToEat(AIEI);
                break;

            case AIEventType.RD_Item:
                walkToEat(AIEI);
                break;

            case AIEventType.LD_Food:
                walkToEat(AIEI);
                break;

            case AIEventType.MentionPosion:
                walkToSafeCenter(AIEI);
                break;

            case AIEventType.RD_Player:
            case AIEventType.RD_Enemy:
                if (needUseItemToTarget(AIEI))
                {
                    useItem(AIEI);
                }
                break;

            case AIEventType.LD_Grass:
                // Heads toward the grass object, using the same code path as walkToEat.
                walkCircleGrass(AIEI);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Points aiDir from the target toward this enemy; it returns false, leaving aiDir as it was,
    /// when the type cannot change direction or there is no target.
    /// </summary>
    private bool leaveTarget(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction : " + AIEI.aiType.ToString());
            return false;
        }

        if (AIEI.oHappenObj == null)
            return false;

        // Only x and y are used, so movement is planar; if both positions coincide, the normalized
        // vector is zero.
        aiDir = new Vector2(transform.position.x - AIEI.oHappenObj.transform.position.x,
             transform.position.y - AIEI.oHappenObj.transform.position.y);
        aiDir = aiDir.normalized;
        return true;
    }

    private bool walkCircleGrass(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction : " + AIEI.aiType.ToString());
            return false;
        }

        if (AIEI.oHappenObj == null)
            return false;

        aiDir = new Vector2(AIEI.oHappenObj.transform.position.x - transform.position.x,
             AIEI.oHappenObj.transform.position.y - transform.position.y);
        aiDir = aiDir.normalized;
        return true;
    }

    private bool walkToEat(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction: " + AIEI.aiType.ToString());
            return false;
        }

        if (AIEI.oHappenObj == null)
            return false;

        aiDir = new Vector2(AIEI.oHappenObj.transform.position.x - transform.position.x,
            AIEI.oHappenObj.transform.position.y - transform.position.y);
        aiDir = aiDir.normalized;
        return true;
    }

    /// <summary>
    /// Like walkToEat, but it needs bRunOrItem and also extends the run end time through
    /// calRunEndTime.
    /// </summary>
    private bool runToEat(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType) || !isEffectRunOrItem(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction and runitem: " + AIEI.aiType.ToString());
            return false;
        }

        if (AIEI.oHappenObj == null)
            return false;

        aiDir = new Vector2(AIEI.oHappenObj.transform.position.x - transform.position.x,
            AIEI.oHappenObj.transform.position.y - transform.position.y);
        aiDir = aiDir.normalized;

        calRunEndTime(AIEI);
        return true;
    }

    /// <summary>
    /// Decides by chance whether to attack with an item: always against the player on contact, 13
    /// percent against enemies, and for the RD types a chance based on the carried item count.
    /// Types without a branch return false.
    /// </summary>
    private bool needUseItemToTarget(AIEventInfo AIEI)
    {
        string tmpStr = "Enemy";

        if (AIEI.oHappenObj == null)
            return false;

        if (AIEI.aiType == AIEventType.LD_Detect)
        {
            // Reads the tag of the target's head child, so a detect object whose head is tagged
            // Player always triggers item use.
            if (AIEI.oHappenObj.transform.Find("head").gameObject.tag == "Player")
                return true;
            else if (Random.Range(0, 100) < 13)            //如果是敌人有13的几率停下来使用道具
                return true;
            return false;
        }
        else if (AIEI.aiType == AIEventType.LD_Player)
        {
            return true;
        }
        else if (AIEI.aiType == AIEventType.LD_Enemy)
        {
            if (Random.Range(0, 100) < 13)            //如果是敌人有13的几率停下来使用道具
                return true;
            return false;
        }
        else if (AIEI.aiType == AIEventType.RD_Player)
        {
            Bag tmpBag = transform.Find("head").GetComponent<Bag>();
            GameObject go = tmpBag.getItem();
            if (go == null)
                return false;
            if (go.tag == "fire" || go.tag == "telescope" || go.tag == "bomb")
            {
                // Four percent per item: with 3 items the roll must be below 12, a 12 percent
                // chance.
                return Random.Range(0, 100) < 4 * tmpBag.getItemCnt();
            }
            return false;
        }
        else if (AIEI.aiType == AIEventType.RD_Enemy)
        {
            Bag tmpBag = transform.Find("head").GetComponent<Bag>();
            GameObject go = tmpBag.getItem();
            if (go == null)
                return false;
            if (go.tag == "fire" || go.tag == "telescope" || go.tag == "bomb")
            {
                // One percent per item, so an enemy with 3 items reacts on rolls 0 to 2.
                return Random.Range(0, 100) < tmpBag.getItemCnt();
            }
            return false;
        }

        return false;
    }

    /// <summary>
    /// For a bomb or fire it first aims at the target and confirms 0.1 seconds later through the
    /// parameterless useItem; any other item is confirmed at once. It returns true whenever an item
    /// was held.
    /// </summary>
    private bool useItem(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction: " + AIEI.aiType.ToString());
            return false;
        }

        if (transform.Find("head").gameObject == null)
            return false;

        if (AIEI.oHappenObj == null)
            return false;

        Bag tmpBag = transform.Find("head").GetComponent<Bag>();
        GameObject osItem = tmpBag.getItem();
        if (osItem == null)
            return false;

        if (osItem.tag == "bomb" || osItem.tag == "fire")
        {
            aiDir = new Vector2(AIEI.oHappenObj.transform.position.x - transform.position.x,
             AIEI.oHappenObj.transform.position.y - transform.position.y);
            aiDir = aiDir.normalized;

            lastInputMgr = transform.Find("head").transform.GetComponent<InputMgr>();
            oLastItem = osItem;
            // Invoke calls the method by name after 0.1 seconds, so the item and InputMgr are
            // passed through the lastInputMgr and oLastItem fields rather than as arguments.
            Invoke("useItem", 0.1f);
        }
        else
        {
            transform.Find("head").transform.GetComponent<InputMgr>().confirmUseItem();         //直接使用 positioonNoBlock 蝙蝠
        }
        return true;
    }

    /// <summary>
    /// Chases the target only when its predicted position can be reached in half a second; it gives
    /// up while any LD_LiveBody event is queued.
    /// </summary>
    private bool runAttack(AIEventInfo AIEI)
    {
        GameObject oHappenObj = AIEI.oHappenObj;
        if (oHappenObj == null || oHappenObj.transform.Find("head") == null)
            return false;


        //以防止跑进 对方身体， 不过尸体就不用考虑了
        foreach (AIEventInfo tmpEEIO in arrAIEventInfo)
        {
            if (tmpEEIO.aiType == AIEventType.LD_LiveBody)
                return false;
        }


        // 计算预测1秒后的位置， 判断这个位置是否在本身0.5秒的距离内
        Vector2 vPrePos = (Vector2)oHappenObj.transform.position
            + (Vector2)(oHappenObj.transform.Find("head").transform.up) * GameConfig.runSpeed * 1.0f;
        float dis = Vector2.Distance(vPrePos, transform.position);
        float runTime = dis / GameConfig.runSpeed;
        // With runSpeed 4, a predicted point 1.6 units away gives 0.4 seconds and attacks, while 3
        // units gives 0.75 seconds and returns false.
        if (runTime > 0.5f)
            return false;

        aiDir = new Vector2(vPrePos.x - transform.position.x,
             vPrePos.y - transform.position.y);
        aiDir = aiDir.normalized;

        calRunEndTime(AIEI);
        return true;
    }

    /// <summary>
    /// Written by useItem(AIEventInfo) and read by the delayed parameterless useItem; a later bomb
    /// or fire use overwrites them before any earlier pending call runs.
    /// </summary>
    InputMgr lastInputMgr = null;
    GameObject oLastItem = null;
    private void useItem()
    {
        if (lastInputMgr == null || oLastItem == null)
            return;

        lastInputMgr.confirmUseItem();
    }

    private bool runToSafe(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType) || !isEffectRunOrItem(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction and runitem: " + AIEI.aiType.ToString());
            return false;
        }

        // Heads for the target poison center, not the current one.
        aiDir = new Vector2(RoyaleSpawn.vTarPoisonCenter.x - transform.position.x,
             RoyaleSpawn.vTarPoisonCenter.y - transform.position.y);
        aiDir = aiDir.normalized;

        calRunEndTime(AIEI);
        return true;
    }

    private bool walkToSafeCenter(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction : " + AIEI.aiType.ToString());
            return false;
        }

        // Same heading as runToSafe, but without bRunOrItem and without extending the run.
        aiDir = new Vector2(RoyaleSpawn.vTarPoisonCenter.x - transform.position.x,
             RoyaleSpawn.vTarPoisonCenter.y - transform.position.y);
        aiDir = aiDir.normalized;
        return true;
    }


    //方向逃跑
    private bool escape(AIEventInfo AIEI)
    {   
        if (!isEffectDir(AIEI.aiType) || !isEffectRunOrItem(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction and runitem: " + AIEI.aiType.ToString());
            return false;
        }

        if (AIEI.oHappenObj == null)
            return false;

        // Points directly away from the incoming object and then extends the run so the escape
        // happens at running pace.
        aiDir = new Vector2(transform.position.x - AIEI.oHappenObj.transform.position.x,
             transform.position.y - AIEI.oHappenObj.transform.position.y);
        aiDir = aiDir.normalized;

        calRunEndTime(AIEI);
        return true;
    }

    //转向逃跑
    private bool turnBack(AIEventInfo AIEI)
    {
        if (!isEffectDir(AIEI.aiType))
        {
            Debug.Log("aiType can not change direction: " + AIEI.aiType.ToString());
            return false;
        }

        // Reverses the current heading without looking at any target.
        aiDir = -aiDir;
        return true;
    }

    private void calRunEndTime(AIEventInfo AIEI)
    {
        if (AIEI == null)
            return;

        // End equals happen time plus fMinRunTime plus keep time: InPoison added at 10 seconds
        // gives 10 + 2 + 2 = 14, and an earlier end already stored is never shortened.
        float tmpEndRunTime = AIEI.fHappenTime + getEventRunTime(AIEI.aiType);
        if (tmpEndRunTime > aiRunEndTime)
            aiRunEndTime = tmpEndRunTime;
    }

    //通过事件的级别，来判定这个返回的事件是否有效
    public List<AIEventInfo> getValidEvent()
    {
        List<AIEventInfo> retList = new List<AIEventInfo>();

        if (arrAIEventInfo.Count <= 0)
            return retList;


        // Strict less-than keeps the first of equal types; since the queue is sorted, this is the
        // first entry.
        AIEventInfo maxAIEI = arrAIEventInfo[0];
        foreach (AIEventInfo tmpAIEI in arrAIEventInfo)
        {
            if (tmpAIEI.aiType < maxAIEI.aiType)
                maxAIEI = tmpAIEI;
        }

        AIEventInfo otherMaxAIEI = null;
        foreach (AIEventInfo tmpAIEI in arrAIEventInfo)
        {
            // Both bRunOrItem and bDir must differ from the top event; because every table entry
            // sets bDir true, no second event qualifies unless the table changes.
            if (isEffectRunOrItem(tmpAIEI.aiType) != isEffectRunOrItem(maxAIEI.aiType)
                && isEffectDir(tmpAIEI.aiType) != isEffectDir(maxAIEI.aiType))
            {       //类型 和 方向都不同
                if (otherMaxAIEI == null)
                    otherMaxAIEI = tmpAIEI;
                else if (tmpAIEI.aiType < otherMaxAIEI.aiType)
                    otherMaxAIEI = tmpAIEI;
            }
        }

        if (maxAIEI != null)
        {
            // A non-repeatable event that was already handled is skipped, yet it stays marked
            // handled, so it will not run again while it stays chosen.
            if (!maxAIEI.bDealed || getDealRepeat(maxAIEI.aiType))
            {
                retList.Add(maxAIEI);
            }
        }
        if (otherMaxAIEI != null)
        {
            if (!otherMaxAIEI.bDealed || getDealRepeat(otherMaxAIEI.aiType))
            {
                retList.Add(otherMaxAIEI);
            }
        }

        // Events not chosen this pass are reset to unhandled, so a non-repeatable event that loses
        // priority can run again once it becomes the top event.
        foreach (AIEventInfo tmpAIEI in arrAIEventInfo)
        {
            if (tmpAIEI != maxAIEI && tmpAIEI != otherMaxAIEI)              //没处理的设置为false
            {
                tmpAIEI.bDealed = false;
            }
            else
            {
                tmpAIEI.bDealed = true;                                     //处理过的设置为true
            }
        }

        return retList;
    }

    private bool isEffectRunOrItem(AIEventType tmpAIET)
    {
        if (dicAIET2Effect.ContainsKey(tmpAIET))
            return dicAIET2Effect[tmpAIET].bRunOrItem;

        return defaultEffect.bRunOrItem;
    }

    private bool isEffectDir(AIEventType tmpAIET)
    {
        if (dicAIET2Effect.ContainsKey(tmpAIET))
            return dicAIET2Effect[tmpAIET].bDir;

        return defaultEffect.bDir;
    }

    private bool isEventTimeout(AIEventInfo tmpAIEI)
    {
        // An LD_Player event added at 5.0 seconds has a keep time of 0.2 and is dropped on the
        // first tick at or after 5.2 seconds.
        if (Time.time >= tmpAIEI.fHappenTime + getEventKeepTime(tmpAIEI.aiType))
            return true;
        return false;
    }

    private float getEventKeepTime(AIEventType AIET)
    {
        EventEffect tmpEE = defaultEffect;
        if (dicAIET2Effect.ContainsKey(AIET))
            tmpEE = dicAIET2Effect[AIET];
        return tmpEE.fKeepTime;
    }

    private float getEventRunTime(AIEventType AIET)
    {
        // For example, InPoison gives 2 + 2 = 4 seconds and LD_Item gives 2 + 0.5 = 2.5 seconds.
        return fMinRunTime + getEventKeepTime(AIET);
    }

    private int getResponseRate(AIEventType AIET)
    {       //对事件响应的概率  计算采样值的时候会被使用到 大于采样值则反映请求
        EventEffect tmpEE = defaultEffect;
        if (dicAIET2Effect.ContainsKey(AIET))
            tmpEE = dicAIET2Effect[AIET];
        return tmpEE.iResponseRate;
    }

    private bool getDealRepeat(AIEventType AIET)
    {
        EventEffect tmpEE = defaultEffect;
        if (dicAIET2Effect.ContainsKey(AIET))
            tmpEE = dicAIET2Effect[AIET];
        return tmpEE.bDealRepeat;
    }

    //添加事件
    public void addAIEvent(AIEventType aiType, GameObject happenObj = null)
    {
        AIEventInfo aiEventInfo = new AIEventInfo();
        aiEventInfo.aiType = aiType;
        aiEventInfo.oHappenObj = happenObj;
        aiEventInfo.fHappenTime = Time.time;

        // The new event goes after all queued events of lower or equal type; if its type repeats
        // and an equal type is queued, it goes just before the first of them. With queued types 3,
        // 5, 5, 9, a repeatable type 5 lands at index 1, while a non-repeatable 5 lands at index
        // 3.
        int i = 0;
        for (i = 0; i < arrAIEventInfo.Count; ++i)
        {
            if (arrAIEventInfo[i].aiType > aiType)
                break;

            if (getDealRepeat(aiType) && arrAIEventInfo[i].aiType == aiType)       //防止事件重复 OR 恶性循环
                break;
        }

        arrAIEventInfo.Insert(i, aiEventInfo);

        // Removes index 20, the lowest-priority entry, which may be the event just inserted.
        if (arrAIEventInfo.Count > 20)
            arrAIEventInfo.RemoveAt(20);
    }

    /// <summary>
    /// Time.time before which checkOutScene skips its distance check.
    /// </summary>
    float fNextCheckOutSceneTime = 0;
    //检查是够需要出场
    private bool checkOutScene()
    {
        if (Time.time <= fNextCheckOutSceneTime)
            return false;


        // Distance to the edge of the default poison circle centred on the origin; it is negative
        // once outside that circle.
        float tmpDisToEdge = RoyaleSpawn.fDefaultPoisonRadius - Vector2.Distance(transform.position, new Vector2(0, 0));
        float tmpArrAmount = tmpDisToEdge / GameConfig.runSpeed;
        // Schedules the next check 0.55 seconds before the estimated arrival: with radius 50,
        // distance 46 and runSpeed 4, arrival is 1 second away and the next check comes in 0.45
        // seconds.
        fNextCheckOutSceneTime = Time.time + tmpArrAmount - 0.55f;

        // With radius 50, distance 49 and runSpeed 4, 0.25 seconds remain, so OutScene is added;
        // the next check time is then in the past, so the check repeats every tick.
        if (tmpArrAmount < 0.5f)
        {
            addAIEvent(AIEventType.OutScene);
            return true;
        }
        
        return false;
    }

    //检查是否在毒里面了
    private bool checkInPoison()
    {
        if (RoyaleSpawn._instance.inSafeAreaObj(gameObject))
            return false;

        addAIEvent(AIEventType.InPoison);

        return true;
    }

    //检查是否要考虑游戏内毒了
    private bool checkMentionPoison()
    {
        // Skips when the mention phase is off while the beginning poison phase is on.
        if (!RoyaleSpawn._instance.inMentionPoison() && RoyaleSpawn._instance.inBeginPoision())
            return false;

        // Distance to the target center as a fraction of the current radius, so 0.5 means halfway
        // out.
        float tmpDis = Vector2.Distance(transform.position, RoyaleSpawn.vTarPoisonCenter) / RoyaleSpawn.fNowPoisonRadius;
        if (tmpDis <= 0.5f)
            return false;

        // The chance in percent is (ratio − 0.5) × 5: a ratio of 0.9 gives 2 percent, and a ratio
        // of 1.5 gives 5 percent.
        if (Random.Range(0, 100) < (tmpDis - 0.5f) * 5.0f)
        {
            addAIEvent(AIEventType.MentionPosion);
            return true;
        }

        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        royaleAI(other);
    }

    //碰撞到东西
    void royaleAI(Collider other)
    {
        // Maps the touched object's tag to a contact event type; unlisted tags are ignored.
        if (other.gameObject.tag == "rock")
        {
            addAIEvent(AIEventType.LD_CollideStone, other.gameObject);
        }
        else if (other.gameObject.tag == "detect")
            addAIEvent(AIEventType.LD_Detect, other.gameObject);
        else if (other.gameObject.tag == "Player")
            addAIEvent(AIEventType.LD_Player, other.gameObject);
        else if (other.gameObject.tag == "enemy")
        {
            // The enemy's own head carries the enemy tag as well, so it is excluded by identity.
            if (other.gameObject == transform.Find("head").gameObject)          //防止碰到自己
                return;

            addAIEvent(AIEventType.LD_Enemy, other.gameObject);
        }
        else if (other.gameObject.tag == "body")
        {
            // Dead bodies count as food-like targets whatever their owner, while living bodies are
            // avoided.
            if (other.gameObject.GetComponent<body>().isDie)
                addAIEvent(AIEventType.LD_DieBody, other.gameObject);
            else
            {
                // A living body whose headObj is this object is skipped.
                if (other.gameObject.GetComponent<body>().headObj == transform.gameObject)       //防止碰到自己的身体  尸体不考虑
                    return;

                addAIEvent(AIEventType.LD_LiveBody, other.gameObject);
            }
        }
        else if (other.gameObject.tag == "telescope" || other.gameObject.tag == "bat" || other.gameObject.tag == "fire" || other.gameObject.tag == "bomb")
            addAIEvent(AIEventType.LD_Item, other.gameObject);
        else if (other.gameObject.tag == "food")
            addAIEvent(AIEventType.LD_Food, other.gameObject);
        else if (other.gameObject.tag == "grassland")
            addAIEvent(AIEventType.LD_Grass, other.gameObject);
    }

    //设置ai的方向
    public void set_enemy_ai_direction()
    {
        // Called from Start and after every tick, so the head's InputMgr always holds the latest
        // aiDir.
        transform.Find("head").GetComponent<InputMgr>().setDirection(aiDir);
    }

    //设置 ai 方向的有向跑
    public void set_enemy_run_end_time()
    {
        // An end time already in the past is not forwarded.
        if (aiRunEndTime > Time.time)
            transform.Find("head").GetComponent<InputMgr>().setAIEnemyRunEndTime(aiRunEndTime);
    }

}
