/*
 * Steers an enemy from sensed events: trigger contacts here and on remote-detect children become
 * AIEventInfo entries kept sorted by AIEventType number, where a lower number is more urgent.
 * Every 0.1 seconds Update drops entries past their keep time, getValidEvent picks up to two, and
 * dealAEvent rolls each against its response rate and turns aiDir toward or away from the source.
 * The heading and run end time are then pushed to the InputMgr on the "head" child. dicAIET2Effect
 * supplies the per-type tuning.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonEnemyAI : MonoBehaviour {
    /// <summary>
    /// bDir lets the event change direction, bRunOrItem lets it extend the run time, fKeepTime is
    /// how many seconds it stays queued, iResponseRate is a percent chance to react, and
    /// bDealRepeat lets it be handled on consecutive ticks and places new events of that type ahead
    /// of older ones.
    /// </summary>
    private class EventEffect {
        public bool bDir { set; get; }
        public bool bRunOrItem { set; get; }
        public float fKeepTime { set; get; }
        public int iResponseRate { set; get; }
        public bool bDealRepeat { set; get; }
    };
    /// <summary>
    /// The numbers double as priority: getValidEvent and addAIEvent treat a smaller value as more
    /// urgent, so renumbering changes behaviour.
    /// </summary>
    public enum AIEventType {
        LD_Rock = 1,//近发现 障碍物
        LD_Player = 2,//近发现 玩家
        LD_PlayerLiveBody = 3,//近发现 玩家 活身体
        LD_LiveBody = 4,//近发现 活身体
        LD_Enemy = 5,//近发现 敌人 活身体
        LD_Detect = 6,//近发现 检测范围
        RD_Rock = 7,//远发现 障碍物
        LD_DieBody = 8,//近发现 死亡身体
        RD_DieBody = 9,//远发现 死亡身体
        LD_Food = 10,//近发现 食物
        RD_Player = 11,//远发现 玩家
    };
    /// <summary>
    /// Fallback for any type missing from dicAIET2Effect.
    /// </summary>
    private static EventEffect defaultEffect = new EventEffect { bDir = true, bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = false };
    private static Dictionary<AIEventType, EventEffect> dicAIET2Effect = new Dictionary<AIEventType, EventEffect>() {
        {AIEventType.LD_Rock, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.4f, iResponseRate = 100, bDealRepeat = false} },
        {AIEventType.LD_Player, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.5f, iResponseRate = 50, bDealRepeat = false} },
        {AIEventType.LD_Enemy, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = false} },
        {AIEventType.LD_PlayerLiveBody, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 50, bDealRepeat = false} },
        {AIEventType.LD_LiveBody, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.2f, iResponseRate = 100, bDealRepeat = true} },
        {AIEventType.LD_Detect, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.5f, iResponseRate = 100, bDealRepeat = false} },

        {AIEventType.RD_Rock, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.5f, iResponseRate = 100, bDealRepeat = false} },

        {AIEventType.LD_DieBody, new EventEffect(){bDir = true, bRunOrItem = true, fKeepTime = 0.5f, iResponseRate = 25, bDealRepeat = true} },
        {AIEventType.RD_DieBody, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 1.5f, iResponseRate = 100, bDealRepeat = false} },

        {AIEventType.LD_Food, new EventEffect(){bDir = true, bRunOrItem = false, fKeepTime = 0.1f, iResponseRate = 100, bDealRepeat = false} },
        {AIEventType.RD_Player, new EventEffect(){bDir = true, bRunOrItem = true, fKeepTime = 1.0f, iResponseRate = 50, bDealRepeat = true} },
    };
    /// <summary>
    /// Added to an event's keep time to get its run duration, e.g. LD_DieBody gives 2.0 + 0.5 = 2.5
    /// seconds after the event.
    /// </summary>
    private static float fMinRunTime = 2.0f;
    /// <summary>
    /// fHappenTime is Time.time at insertion and drives both expiry and run end; bDealed marks that
    /// the event was selected on the previous tick.
    /// </summary>
    public class AIEventInfo {
	    public AIEventType aiType;
	    public float fHappenTime;
	    public GameObject oHappenObj;
        public bool bDealed;
    };

    /// <summary>
    /// Seconds between AI ticks; clock accumulates frame time toward it.
    /// </summary>
    private float responseTime = 0.1f;
    private float clock;
    private List<AIEventInfo> arrAIEventInfo = new List<AIEventInfo>();
    Vector2 aiDir = new Vector2(1.0f, 0.0f);
    /// <summary>
    /// Absolute Time.time until which the enemy should run; only calRunEndTime raises it.
    /// </summary>
    private float aiRunEndTime;
    private List<float> arrLDFoodTime = new List<float>();
	// Use this for initialization
	void Start () {
        // Integer Random.Range gives 0 to 9, so each component is -5 to 4; a (0,0) roll normalizes
        // to a zero vector.
        aiDir = new Vector2(Random.Range(0, 10) - 5, Random.Range(0, 10) - 5).normalized;
        set_enemy_ai_direction();

        this.arrAIEventInfo = new List<AIEventInfo>();
	}
	
	// Update is called once per frame
	void Update () {
        this.clock += Time.deltaTime;
	    if(this.clock <=this.responseTime) {
	        return;
	    }
	    // Reset to zero rather than reduced by responseTime, so a long frame yields one tick, not
	    // catch-up ticks.
	    this.clock = 0.0f;

	    // Events are handled first so the direction and run end sent next reflect this tick's
	    // choices.
	    dealAllEvent();
	    set_enemy_ai_direction();
	    set_enemy_run_end_time();
	}

    void dealAllEvent() {
	    // Expired entries are gathered first and removed afterwards, because removing from a List
	    // inside its foreach throws.
	    List<AIEventInfo> tmpArr = new List<AIEventInfo>();
	    foreach (var tmpInfo in this.arrAIEventInfo) {
	        if(isEventTimeout(tmpInfo)) {
	            tmpArr.Add(tmpInfo);
	        }
	    }
	    foreach (var tmpInfo in tmpArr) {
	        arrAIEventInfo.Remove(tmpInfo);	
	    }
	    if(arrAIEventInfo.Count <= 0) {
	        return;
	    }
	    List<AIEventInfo> tmpDealArr = getValidEvent();
	    foreach (var AIEI in tmpDealArr) {
           dealAEvent(AIEI);
	    }
	}

    private void dealAEvent(AIEventInfo AIEI) {
        // Random.Range(0,100) yields 0 to 99, so a rate of 100 always reacts and 50 about half the
        // time; getValidEvent has already marked the event dealt even if this roll fails.
        if (Random.Range(0,100) >= getResponseRate(AIEI.aiType)) {
            return;
        }
        switch (AIEI.aiType) {
            case AIEventType.LD_Rock:
                walkToCenter(AIEI);
                break;
            case AIEventType.LD_Detect:
                // The source is attacked when close enough, otherwise fled from.
                if(runAttack(AIEI)) {
                }else {
                    leaveTarget(AIEI);
                }
                break;
            case AIEventType.LD_Player:
            case AIEventType.LD_Enemy:
                if(runAttack(AIEI)) {
                }else {
                    leaveTarget(AIEI);
                }
                break;
            case AIEventType.LD_PlayerLiveBody:
                leaveTarget(AIEI);

                break;
            case AIEventType.LD_LiveBody:
                leaveTarget(AIEI);
                break;
            case AIEventType.RD_Rock:
                turnBack(AIEI);
                break;
            case AIEventType.LD_DieBody:
                runToEat(AIEI);
                break;
            case AIEventType.RD_DieBody:
            case AIEventType.LD_Food:
            case AIEventType.RD_Player:
                walkToEat(AIEI);
                break;
            default:
                break;

        }
    }
    /// <summary>
    /// Points aiDir from the source toward this enemy in XY; returns false if the source object is
    /// gone.
    /// </summary>
    private bool leaveTarget(AIEventInfo AIEI) {
        if (!isEffectDir(AIEI.aiType)) {
            Debug.Log("aiType can not change direction : "+ AIEI.aiType);
            return false;
        }
        if (AIEI.oHappenObj == null) {
            return false;
        }

        aiDir = new Vector2(transform.position.x - AIEI.oHappenObj.transform.position.x,
            transform.position.y - AIEI.oHappenObj.transform.position.y);
        aiDir = aiDir.normalized;

        return true;
    }
    /// <summary>
    /// Points aiDir at the source without touching the run time.
    /// </summary>
    private bool walkToEat(AIEventInfo AIEI) {
        if (!isEffectDir(AIEI.aiType)) {
            Debug.Log("aiType can not change direction: " + AIEI.aiType);
            return false;
        }
        if (AIEI.oHappenObj == null) {
            return false;
        }
        aiDir = new Vector2(AIEI.oHappenObj.transform.position.x - transform.position.x,
            AIEI.oHappenObj.transform.position.y - transform.position.y);
        aiDir = aiDir.normalized;
        return true;
    }
    /// <summary>
    /// Like walkToEat but also extends the run time; the type needs both bDir and bRunOrItem.
    /// </summary>
    private bool runToEat(AIEventInfo AIEI) {
        if (!isEffectDir(AIEI.aiType) || !isEffectRunOrItem(AIEI.aiType)) {
            Debug.Log("aiType can not change direction and runitem: " + AIEI.aiType);
            return false;
        }
        if (AIEI.oHappenObj == null) {
            return false;
        }
        aiDir = new Vector2(AIEI.oHappenObj.transform.position.x - transform.position.x,
            AIEI.oHappenObj.transform.position.y - transform.position.y);
        aiDir = aiDir.normalized;

        calRunEndTime(AIEI);
        return true;
    }
    /// <summary>
    /// Aims at the target's position plus its head's up vector times half GameConfig.runSpeed.
    /// Gives up if the target has no head, any LD_LiveBody event is queued, or that point is over
    /// 0.8 units away; on success it extends the run time.
    /// </summary>
    private bool runAttack(AIEventInfo AIEI) {
        GameObject tmpTargetObj = AIEI.oHappenObj;
        if(tmpTargetObj == null || tmpTargetObj.transform.Find("head")  == null) {
			return false;	
		}
		foreach (var tmpEventInfo in this.arrAIEventInfo) {
			if(tmpEventInfo.aiType == AIEventType.LD_LiveBody) {
				return false;	
			}
		}

        // The Vector3 to Vector2 conversion drops z, so distance is measured in XY.
        Vector2 tmpHitPos = tmpTargetObj.transform.position + tmpTargetObj.transform.Find("head").transform.up* GameConfig.runSpeed * 0.5f;

        float tmpDis = Vector2.Distance(tmpHitPos, transform.position);

        if(tmpDis > 0.8f) {
            return false;
        }
        aiDir = new Vector2(tmpHitPos.x - transform.position.x, tmpHitPos.y - transform.position.y);
        aiDir = aiDir.normalized;

        //record end run time
        calRunEndTime(AIEI);
        
        return true;
    }
    /// <summary>
    /// Heads toward the world origin; at the origin itself the normalized vector is zero.
    /// </summary>
    private bool walkToCenter(AIEventInfo AIEI) {
        if (!isEffectDir(AIEI.aiType)) {
            Debug.Log("aiType can not change direction : " + AIEI.aiType);
            return false;
        }
        aiDir = new Vector2(0 - transform.position.x, 0 - transform.position.y);
        aiDir = aiDir.normalized;
        return true;
    }
    /// <summary>
    /// Flees the source like leaveTarget and also extends the run time.
    /// </summary>
    private bool escape(AIEventInfo AIEI) {
        if (!isEffectDir(AIEI.aiType) || !isEffectRunOrItem(AIEI.aiType)) {
            Debug.Log("aiType can not change direction and runitem: " + AIEI.aiType);
            return false;
        }
        if(AIEI.oHappenObj == null) {
            return false;
        }
        aiDir = new Vector2(transform.position.x -AIEI.oHappenObj.transform.position.x,
            transform.position.y-AIEI.oHappenObj.transform.position.y);
        aiDir = aiDir.normalized;

        calRunEndTime(AIEI);
        return true;
    }
    private bool turnBack(AIEventInfo AIEI) {
        if (!isEffectDir(AIEI.aiType)) {
            Debug.Log("aiType can not change direction: " + AIEI.aiType);
            return false;
        }
        // Reverses the current heading; the event's object is not consulted.
        aiDir = -aiDir;
        return true;
    }
    private void calRunEndTime(AIEventInfo AIEI) {
        if(AIEI == null) {
            return;
        }
        // Only extends: an earlier end time from another event cannot shorten a run already
        // scheduled.
        float tmpRunEndTime = AIEI.fHappenTime + getEventRunTime(AIEI.aiType);
        if(tmpRunEndTime > aiRunEndTime) {
            aiRunEndTime = tmpRunEndTime;            
        }
    }
    /// <summary>
    /// Picks the lowest-numbered event plus the lowest-numbered one whose bRunOrItem and bDir both
    /// differ from it. Each is returned only if it was not selected last tick or its type allows
    /// repeats. The chosen ones are then marked dealt and all others cleared, so an event that
    /// drops out of selection is eligible again later.
    /// </summary>
    public List<AIEventInfo> getValidEvent() {
        List<AIEventInfo> tmpDealArr = new List<AIEventInfo>();
        if(this.arrAIEventInfo.Count <= 0) {
            return tmpDealArr;
        }
        AIEventInfo tmpFirstInfo = this.arrAIEventInfo[0];
	    foreach (var tmpInfo in this.arrAIEventInfo) {
	        // Scans the whole list instead of taking index 0, which addAIEvent already keeps
	        // lowest.
	        if((int)tmpInfo.aiType < (int)tmpFirstInfo.aiType) {
	            tmpFirstInfo = tmpInfo;
	        }
	    }

        AIEventInfo tmpSecondInfo = null;
        foreach (var tmpInfo in this.arrAIEventInfo) {
            if (isEffectRunOrItem(tmpInfo.aiType) != isEffectRunOrItem(tmpFirstInfo.aiType)
                && isEffectDir(tmpInfo.aiType) != isEffectDir(tmpFirstInfo.aiType) ) {
                if (tmpSecondInfo == null) {
                    tmpSecondInfo = tmpInfo;
                } else if ((int)tmpInfo.aiType < (int)tmpSecondInfo.aiType) {
                    tmpSecondInfo = tmpInfo;
                }
            }
        }
        if (tmpFirstInfo != null) {
            if (!tmpFirstInfo.bDealed || this.getDealRepeat(tmpFirstInfo.aiType)) {
                tmpDealArr.Add(tmpFirstInfo);
            }
        }
        if (tmpSecondInfo != null) {
            if (!tmpSecondInfo.bDealed || this.getDealRepeat(tmpSecondInfo.aiType)) {
                tmpDealArr.Add(tmpSecondInfo);
            }
        }
        foreach (var tmpInfo in this.arrAIEventInfo) {
            if (tmpInfo != tmpFirstInfo && tmpInfo!=tmpSecondInfo) {
                tmpInfo.bDealed = false;
            }else {
                tmpInfo.bDealed = true;
            }
        }
        return tmpDealArr;
    }

    private bool isEffectRunOrItem(AIEventType tmpAIET) {
        if (dicAIET2Effect.ContainsKey(tmpAIET)) {
            return dicAIET2Effect[tmpAIET].bRunOrItem;
        }
        return defaultEffect.bRunOrItem;
    }
    private bool isEffectDir(AIEventType tmpAIET) {
        if (dicAIET2Effect.ContainsKey(tmpAIET)) {
            return dicAIET2Effect[tmpAIET].bDir;
        }
        return defaultEffect.bDir;
    }
	private bool isEventTimeout(AIEventInfo tmpAIEI) {
	    // Example: LD_Rock at time 10 with keep time 0.4 expires at 10.4.
	    if(Time.time >= tmpAIEI.fHappenTime + getEventKeepTime(tmpAIEI.aiType) ) {
	        return true;
	    }
	    return false;
	}
    private float getEventKeepTime(AIEventType AIET) {
        EventEffect tmpEF = defaultEffect;
        if (dicAIET2Effect.ContainsKey(AIET)) {
            tmpEF = dicAIET2Effect[AIET];
        }
        return tmpEF.fKeepTime;
    }
    private float getEventRunTime(AIEventType AIET) {
        return fMinRunTime + getEventKeepTime(AIET);
    }
    private int getResponseRate(AIEventType AIET) {
        EventEffect tmpEF = defaultEffect;
        if (dicAIET2Effect.ContainsKey(AIET)) {
            tmpEF = dicAIET2Effect[AIET];
        }
        return tmpEF.iResponseRate;
    }
    private bool getDealRepeat(AIEventType AIET) {
        EventEffect tmpEF = defaultEffect;
        if (dicAIET2Effect.ContainsKey(AIET)) {
            tmpEF = dicAIET2Effect[AIET];
        }
        return tmpEF.bDealRepeat;
    }
    /// <summary>
    /// Inserts before the first entry with a larger type number, or, for repeatable types, before
    /// the first entry of the same type. Example: [1,5,8] plus a non-repeatable 5 gives
    /// [1,5,5new,8]; [1,4,8] plus a repeatable 4 gives [1,4new,4,8].
    /// </summary>
    public void addAIEvent(AIEventType aiType,GameObject happenObj = null) {
        AIEventInfo tmpInfo = new AIEventInfo();
        tmpInfo.aiType = aiType;
        tmpInfo.oHappenObj = happenObj;
        tmpInfo.fHappenTime = Time.time;
        int i = 0;
        for (i= 0; i <arrAIEventInfo.Count; i++) {
            if ((int)(arrAIEventInfo[i].aiType) > (int)aiType || (getDealRepeat(aiType) && arrAIEventInfo[i].aiType == aiType) ) {
                break;
            }
        }
        arrAIEventInfo.Insert(i, tmpInfo);
	    // Caps the queue at 20 by dropping the last, lowest-priority entry, which can be the one
	    // just added.
	    if(arrAIEventInfo.Count >20 ) {
	        arrAIEventInfo.RemoveAt(20);
	    }
	}
    void OnTriggerEnter(Collider other) {
        this.commonAI(other);
    }
    void commonAI(Collider other) {
        // Maps the tag of what touched this enemy's collider to a near-range event.
        if (other.gameObject.tag == "rock") {
            addAIEvent(AIEventType.LD_Rock, other.gameObject);
        } else if (other.gameObject.tag == "detect") {
            addAIEvent(AIEventType.LD_Detect, other.gameObject);
        } else if (other.gameObject.tag == "Player") {
            addAIEvent(AIEventType.LD_Player, other.gameObject);
        } else if (other.gameObject.tag == "enemy") {
            // Ignores contact with its own head child.
            if (other.gameObject == transform.Find("head").gameObject) {
                return;
            }
            addAIEvent(AIEventType.LD_Enemy, other.gameObject);
        } else if (other.gameObject.tag == "body") {
            // Dead bodies become food events. Living ones are split by whether their owner's head
            // is tagged Player, and this enemy's own segments are ignored. A body component is
            // required, and for living bodies an owner with a "head" child.
            if (other.gameObject.GetComponent<body>().isDie) {
                addAIEvent(AIEventType.LD_DieBody, other.gameObject);
            } else {
                if (other.gameObject.GetComponent<body>().headObj == transform.gameObject) {
                    return;
                }
                if (other.gameObject.GetComponent<body>().headObj.transform.Find("head").transform.tag == "Player") {
                    addAIEvent(AIEventType.LD_PlayerLiveBody, other.gameObject);
                } else {
                    addAIEvent(AIEventType.LD_LiveBody, other.gameObject);
                }
            }
        } else if (other.gameObject.tag == "food") {
            addAIEvent(AIEventType.LD_Food, other.gameObject);
        }
    }
    /// <summary>
    /// Called every tick, so InputMgr keeps receiving the current heading even when no event
    /// changed it.
    /// </summary>
    public void set_enemy_ai_direction() {
        transform.Find("head").GetComponent<InputMgr>().setDirection(aiDir);
    }

    public void set_enemy_run_end_time() {
        // Sent only while the run end is still in the future.
        if (aiRunEndTime > Time.time) {
            transform.Find("head").GetComponent<InputMgr>().setAIEnemyRunEndTime(aiRunEndTime);
        }
    }
}
