/*
 * Runs a timed battle-royale round: it places stone and grassland scenery on grid location ids,
 * spawns item pickups in waves, and shrinks a circular poison zone over four turns. It also
 * damages snakes outside the zone, mirrors the player and the zone onto a minimap, and expires
 * items registered for recycling. Awake resets the static zone fields, which persist across scene
 * loads and are read elsewhere through the class. Start, in royale mode only, precomputes the
 * nested zone centers. FixedUpdate then drives everything from elapsed fProcessTime, advancing the
 * state machine before it moves and redraws the zone.
 */
using System.Collections.Generic;
using UnityEngine;
public class RoyaleSpawn : MonoBehaviour
{
	public GameObject grasslandPrefab;
	public GameObject stonePrefab;
	public GameObject firePrefab;
	public GameObject bombPrefab;
	public GameObject telescopePrefab;
	public GameObject batPrefab;
	public GameObject playerInMiniMapObj;
	public GameObject poisonAreaObj;
	public GameObject runPoisionCircleSprite;
	public GameObject targetPoisionCircleSprite;
	/// <summary>
	/// Seconds accumulated in FixedUpdate since this component started; every phase boundary in
	/// checkProcessState is measured against it.
	/// </summary>
	private float fProcessTime = 0;
	private float fLastSubHpTime = 0;
	private enum ProcessState
	{
		Defalut,
		GenItem1,
		MenitonPoision1,
		BeginPoision1,
		EndPoision1,
		GenItem2,
		MentionPoision2,
		BeginPoision2,
		EndPoision2,
		MentionPoision3,
		BeginPoision3,
		EndPoision3,
		MentionPoision4,
		BeginPoision4,
		EndPoision4,
		Timeout,
	}
	/// <summary>
	/// Each phase's action runs once, on the first FixedUpdate inside its time window, because a
	/// branch only fires when pState differs from that phase.
	/// </summary>
	private ProcessState pState = ProcessState.Defalut;
	private float fStartTime = 0;
	public static RoyaleSpawn _instance = null;
	public static int iMaxGrasslandNum = 12;
	public static int iMaxStoneNum = 8;
	public static int iItemTurnGenNum = GameConfig.pveRoyaleEnemyNum / 2;
	public static int iRepeatItemInGrassland = 4;
	public static int iRepeatItemInStone = 2;
	public static int iTurnSplitNum = 2;
	public static int iPoisonMaxTurn = 4;
	public static int iPoisonSpreadInterval = 15;
	/// <summary>
	/// Turn n targets 20.48 / 2^n, so the four turns shrink the zone to 10.24, 5.12, 2.56 and 1.28.
	/// </summary>
	public static float fDefaultPoisonRadius = 20.48f;
	public static float fBeginSpreadTime = 0;
	public static float fTarPoisonRadius = fDefaultPoisonRadius;
	public static Vector2 vTarPoisonCenter = new Vector2(0,0);
	/// <summary>
	/// The Last values are where the current spread starts, the Tar values where it ends, and the
	/// Now values the interpolated zone that damage checks and drawing use.
	/// </summary>
	public static float fLastPoisonRadius = fDefaultPoisonRadius;
	public static Vector2 vLastPoisonCenter = new Vector2(0,0);
	public static float fNowPoisonRadius = fDefaultPoisonRadius;
	public static Vector2 vNowPoisonCenter = new Vector2(0,0);
	public static int iPoisonTurn = 0;
	/// <summary>
	/// World units are multiplied by 5 to get minimap local coordinates, for the player marker and
	/// both minimap circles.
	/// </summary>
	public static float fUiToSceneIndex = 5;
	public List<int> arrStoneLocId = new List<int>();
	public List<int> arrGrasslandLocId = new List<int>();
	List <GameObject> arrGrasslandObj = new List<GameObject>();
	
	Vector3 vDefaultPoisonAreaObjScale = new Vector3(32,32,32);
	Vector3 vDefaultRunPoisionCircleSpriteScale = new Vector3(1.6f,1.6f,1.6f);
	Vector3 vDefaultTargetPoisionCircleSpriteScale = new Vector3(1.6f,1.6f,1.6f);

	private static int iCalCnt = 0;

	/// <summary>
	/// A weighted pool where a cell appears once per unit of weight, so uniform picks from it
	/// favour stone and grassland cells.
	/// </summary>
	static List<int> arrCanItemLocId = new List<int>();
	static List<int> arrNoStoneLocId = new List<int>();
	List<Vector2> arrCenterPath = new List<Vector2>();
	public int iFinalAliveLocid = 0;
	public static float fHardRate = 1.0f;
	
	public static int iItemOverdueTime = 10;

	/// <summary>
	/// Maps each registered item to the Time.time when it was added; checkRecyleItem destroys
	/// entries older than iItemOverdueTime.
	/// </summary>
	public static Dictionary<GameObject, float> dicRecyleItem = new Dictionary<GameObject, float>();

	void Start ()
	{
		if(FightManager.mode != GameConfig.pveRoyaleMode)
		{
			return;
		}
		initHardRate ();
		fProcessTime = 0;
		SceneMgr.GetInstance().RoyaleSpawnObj = this.gameObject;
		SceneMgr.GetInstance().checkCreateCenterAndStoneAndGrassland();
		fProcessTime = 0;
		pState = ProcessState.Defalut;
		// The path ends at the final alive cell. If no chain of four nested circles reaches it,
		// the list is shorter than four, and the origin is used instead; the origin always passes
		// the first-turn test.
		arrCenterPath = getValidPathArray(GameConfig.getLocVector(iFinalAliveLocid),iPoisonMaxTurn);
		if(arrCenterPath.Count != iPoisonMaxTurn)
		{
			arrCenterPath = getValidPathArray(new Vector2(0,0),iPoisonMaxTurn);
		}
		updateCanGenerateFoodLocID();
		// The pool is static, so it is replaced here and the repeating check restarted to drop
		// entries from an earlier round.
		dicRecyleItem = new Dictionary<GameObject, float> ();
		CancelInvoke ("checkRecyleItem");
		InvokeRepeating ("checkRecyleItem", 1.0f, 1.0f);
		
	}
	void Awake()
	{
		_instance = this;
		arrStoneLocId = new List<int>();
		arrGrasslandLocId = new List<int>();
		arrGrasslandObj = new List<GameObject>();
		
		iFinalAliveLocid = 0;
		
		fBeginSpreadTime = 0;
		fTarPoisonRadius = fDefaultPoisonRadius;
		vTarPoisonCenter = new Vector2(0,0);
		fLastPoisonRadius = fTarPoisonRadius;
		vLastPoisonCenter = vTarPoisonCenter;
		iPoisonTurn = 0;
		fNowPoisonRadius = fDefaultPoisonRadius;
		vNowPoisonCenter = vTarPoisonCenter;
		
		vDefaultPoisonAreaObjScale = poisonAreaObj.transform.localScale;
		vDefaultTargetPoisionCircleSpriteScale = targetPoisionCircleSprite.transform.localScale;
		vDefaultRunPoisionCircleSpriteScale = runPoisionCircleSprite.transform.localScale;
		

		fStartTime = Time.time;
	}

	void initHardRate()
	{
		// Random.Range with floats is inclusive at both ends, so the value lies in 0.5 to 1.1.
		fHardRate = Random.Range(0.5f, 1.1f);

	}

	public int getCurResponsePlayerRate()
	{
		int iAliveEnemyNum = FightManager._instance.allSortSnakeList.Count;
		// Counts everyone who started minus the snakes still alive. Example: 10 enemies plus the
		// player with 7 alive gives 11 - 7 = 4.
		int iResponsePlayerNum = GameConfig.pveRoyaleEnemyNum + 1 - iAliveEnemyNum;
		return iResponsePlayerNum;
	}

	public Vector2 getRandomTargetPosExcludeStone()
	{
		// An empty pool is refilled from every royale cell, so a caller always gets a position
		// even before any safe-area filtering has run.
		if(arrNoStoneLocId.Count <= 0)
		{
			arrNoStoneLocId = new List<int>(GameConfig.arrAllRoyaleLocId);
		}
		int iRandomIndex = Random.Range(0, arrNoStoneLocId.Count);
		int iRandomLocid = arrNoStoneLocId[iRandomIndex];
		// Offsets stay within half a cell spacing on each axis, so the point stays inside the
		// chosen cell's square.
		Vector2 vTarPos = GameConfig.getLocVector(iRandomLocid)
			+ new Vector2(Random.Range(-0.5f, 0.5f) * GameConfig.fDistanceLocId
			, Random.Range(-0.5f, 0.5f) * GameConfig.fDistanceLocId);
		return vTarPos;
	}

	void Update ()
	{
		
	}
	void FixedUpdate ()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the phase clock advances
		// by the physics rate.
		fProcessTime += Time.deltaTime;
		// The state is advanced first so a new target or spread start takes effect before the zone
		// is moved and drawn in the same step.
		checkProcessState ();
		updatePlayerMiniMap();
		updatePoisonScene ();
		updatePoisonMiniMap();
		checkPoisonSubHp ();

		checkGameOver ();
	}

	void checkGameOver()
	{
		if(FightManager._instance == null || FightManager._instance.allSortSnakeList == null)
		{
			return;
		}
		// The first 15 seconds are a grace period so the round cannot end while snakes are still
		// being set up.
		if(Time.time <= fStartTime + 15.0f)
		{
			return;
		}
		if(FightManager._instance.allSortSnakeList.Count <= 1
			&& FightManager.playerHeadAll != null)
		{
			(FightManager.playerHeadAll.transform.Find("head")).GetComponent<EventMgr>().onlyMyself();
		}
	}
	public int getRoyaleRankByGameover()
	{
		// During the 15-second grace period, if at most two thirds of the starters remain, the
		// player gets the last rank. Example: 12 starters gives 12 * 2 / 3 = 8, so 8 or fewer
		// alive returns 12.
		if(Time.time  <= fStartTime + 15.0f && FightManager._instance != null 
			&& FightManager._instance.allSortSnakeList.Count <= (GameConfig.pveRoyaleEnemyNum + 1) * 2 / 3)
		{
			return GameConfig.pveRoyaleEnemyNum + 1;
		}
		return FightManager._instance.allSortSnakeList.Count;
	}

	void updatePlayerMiniMap()
	{
		GameObject oHeadAll = FightManager.playerHeadAll;
		if(playerInMiniMapObj == null || oHeadAll == null)
		{
			return;
		}
		playerInMiniMapObj.transform.localPosition = new Vector2(oHeadAll.transform.position.x * RoyaleSpawn.fUiToSceneIndex
			, oHeadAll.transform.position.y * RoyaleSpawn.fUiToSceneIndex);
		// The marker copies the head's facing so the minimap arrow turns with the snake.
		playerInMiniMapObj.transform.up = FightManager.playerHeadAll.transform.Find ("head").transform.up;
	}

	void updatePoisonScene()
	{
		// Interpolation runs only within the 15 seconds after beginPoision sets fBeginSpreadTime;
		// afterwards the Now values are left as last computed.
		if(Time.time > RoyaleSpawn.fBeginSpreadTime + RoyaleSpawn.iPoisonSpreadInterval)
		{
			return;
		}
		// Linear blend between the Last and Tar values. Example, turn 1, 7.5 s in: radius = 20.48
		// - (20.48 - 10.24) / 15 * 7.5 = 15.36.
		RoyaleSpawn.vNowPoisonCenter = RoyaleSpawn.vLastPoisonCenter 
			+ (RoyaleSpawn.vTarPoisonCenter - RoyaleSpawn.vLastPoisonCenter)
			/ RoyaleSpawn.iPoisonSpreadInterval
			* (Time.time - RoyaleSpawn.fBeginSpreadTime);
		RoyaleSpawn.fNowPoisonRadius = RoyaleSpawn.fLastPoisonRadius - (RoyaleSpawn.fLastPoisonRadius - RoyaleSpawn.fTarPoisonRadius)
			/ RoyaleSpawn.iPoisonSpreadInterval* (Time.time - RoyaleSpawn.fBeginSpreadTime);
		poisonAreaObj.transform.position = RoyaleSpawn.vNowPoisonCenter;
		// The area object scales in proportion to its scene scale at Awake, so a 10.24 radius
		// halves it.
		poisonAreaObj.transform.localScale = vDefaultPoisonAreaObjScale * RoyaleSpawn.fNowPoisonRadius / RoyaleSpawn.fDefaultPoisonRadius;
	}

	void updatePoisonMiniMap()
	{
		runPoisionCircleSprite.transform.localPosition = RoyaleSpawn.vNowPoisonCenter * RoyaleSpawn.fUiToSceneIndex;
		runPoisionCircleSprite.transform.localScale = vDefaultRunPoisionCircleSpriteScale * RoyaleSpawn.fNowPoisonRadius / RoyaleSpawn.fDefaultPoisonRadius;
	}

    //输入玩家身上
    public bool inSafeAreaObj(GameObject oHeadAll)
    {
        // A missing snake counts as safe, so the damage loop skips it.
        if (oHeadAll == null)
        {
            return true;
        }
        return inSafeAreaPos(oHeadAll.transform.position);
    }
    public bool inSafeAreaPos(Vector3 vPos)
    {
        // The Vector3 converts to Vector2, so z is ignored; a point exactly on the rim counts as
        // safe.
        if (Vector2.Distance(vPos, RoyaleSpawn.vNowPoisonCenter) <= RoyaleSpawn.fNowPoisonRadius)
        {
            return true;
        }
        return false;
    }
    
	void checkPoisonSubHp()
	{
		// Damage ticks at most once per second of fProcessTime, however often FixedUpdate runs.
		if(fProcessTime < fLastSubHpTime + 1.0f)
			return;
		fLastSubHpTime = fProcessTime;
		// Damage doubles each turn: 1 before the first warning, then 2, 4, 8 and 16. iPoisonTurn
		// changes at the warning, so the higher damage applies before the zone actually moves.
		int iSubHpNum = (int)Mathf.Pow (2, iPoisonTurn);

        // Iterating a copy keeps the loop valid even if the calls below change FightManager's
        // list.
        List<GameObject> allSortSnakeListCopy = new List<GameObject>(FightManager._instance.allSortSnakeList);
		foreach(GameObject item in allSortSnakeListCopy)
		{
			if(inSafeAreaObj(item))
				continue;
			BodyManager oBodyManager = (item.transform.Find("head")).GetComponent<BodyManager> ();
			// A snake already at or below the default length cannot lose more, so its length is
			// zeroed through EventMgr instead.
			if(oBodyManager.bodyLen <= GameConfig.defaultBodyLen)
			{
                item.transform.Find("head").GetComponent<EventMgr>().subBodyLenToZero();
				continue;
			}
            
            oBodyManager.sub_body_len(item, iSubHpNum);

            //tag:Player
            if (item.transform.Find("head").transform.tag == "Player"
                && item.transform.Find("poisonSubHpHudText") != null)
			{
                item.transform.Find("poisonSubHpHudText").GetComponent<UseHUD>().showSubHP(iSubHpNum);
			}
		}
	}
	
	void checkProcessState()
	{
		// Phases: 15-45 s items, then warn, spread and stop for each turn, with the spread windows
		// lasting 15 s to match iPoisonSpreadInterval. Between 600 and 1200 s no branch matches,
		// so EndPoision4 holds until the timeout.
		if(fProcessTime >= 0 && fProcessTime < 15 && pState != ProcessState.Defalut)
		{
			updateCanGenerateFoodLocID();//防止生成食物后货物被袭择
			pState = ProcessState.Defalut;	
		}
		else if(fProcessTime >= 15 && fProcessTime < 45 && pState != ProcessState.GenItem1)
		{
			pState = ProcessState.GenItem1;	
			generateItem(1);
		}
		else if(fProcessTime >= 45 && fProcessTime < 60 && pState != ProcessState.MenitonPoision1)
		{
			pState = ProcessState.MenitonPoision1;	
			mentionPoision(1);
			updateCanGenerateFoodLocID();
		}
		else if(fProcessTime >= 60 && fProcessTime < 75 && pState != ProcessState.BeginPoision1)
		{
			pState = ProcessState.BeginPoision1;	
			beginPoision(1);
		}
		else if(fProcessTime >= 75 && fProcessTime < 105 && pState != ProcessState.EndPoision1)
		{
			pState = ProcessState.EndPoision1;	
			endPoision(1);
		}
		else if(fProcessTime >= 105 && fProcessTime < 120 && pState != ProcessState.GenItem2)
		{
			pState = ProcessState.GenItem2;	
			generateItem(2);
		}
		else if(fProcessTime >= 120 && fProcessTime < 150 && pState != ProcessState.MentionPoision2)
		{
			pState = ProcessState.MentionPoision2;	
			mentionPoision(2);
			updateCanGenerateFoodLocID();//防止生成食物后货物被袭择
		}
		else if(fProcessTime >= 150 && fProcessTime < 165 && pState != ProcessState.BeginPoision2)
		{
			pState = ProcessState.BeginPoision2;	
			beginPoision(2);
		}
		else if(fProcessTime >= 165 && fProcessTime < 195 && pState != ProcessState.EndPoision2)
		{
			pState = ProcessState.EndPoision2;	
			endPoision(2);
		}
		
		else if(fProcessTime >= 195 && fProcessTime < 210 && pState != ProcessState.MentionPoision3)
		{
			pState = ProcessState.MentionPoision3;	
			mentionPoision(3);
			updateCanGenerateFoodLocID();//防止生成食物后货物被袭择
		}
		else if(fProcessTime >= 210 && fProcessTime < 225 && pState != ProcessState.BeginPoision3)
		{
			pState = ProcessState.BeginPoision3;	
			beginPoision(3);
		}
		else if(fProcessTime >= 225 && fProcessTime < 240 && pState != ProcessState.EndPoision3)
		{
			pState = ProcessState.EndPoision3;	
			endPoision(3);
		}
		
		else if(fProcessTime >= 240 && fProcessTime < 255 && pState != ProcessState.MentionPoision4)
		{
			pState = ProcessState.MentionPoision4;	
			mentionPoision(4);
			updateCanGenerateFoodLocID();//防止生成食物后货物被袭择
		}
		else if(fProcessTime >= 255 && fProcessTime < 270 && pState != ProcessState.BeginPoision4)
		{
			pState = ProcessState.BeginPoision4;
			beginPoision(4);
		}
		else if(fProcessTime >= 270 && fProcessTime < 600 && pState != ProcessState.EndPoision4)
		{
			pState = ProcessState.EndPoision4;	
			endPoision(4);
		}
		else if(fProcessTime >= 1200 && pState != ProcessState.Timeout)
		{
			pState = ProcessState.Timeout;	
			timeOut();	
		}
	}
	
	void generateItem(int iTurn)
	{
		// The pool is rebuilt from the current zone first, so both waves of this turn draw only
		// from safe cells.
		updateCanGenerateItemLocID();//按照食物数量和设定数量尽力补足，放到安全区，格子随机位置
		// Cancelling first keeps a pending wave from stacking with the new ones.
		CancelInvoke("generateSplitItem");
		generateSplitItem();

		for( int i = 1; i < iTurnSplitNum; i++)
		{
			// Integer division: with iTurnSplitNum 2, 15 / 2 * 1 = 7, so the second wave lands 7
			// seconds after the first.
			Invoke("generateSplitItem", 15 / iTurnSplitNum * i);
		}
        FightManager._instance.showSimpleTextMsg(I2.Loc.ScriptLocalization.Items_appear_in_the_game);
    }
	
	void updateCanGenerateItemLocID()
	{
		List<int> arrAllLocId = GameConfig.arrAllRoyaleLocId;
		arrCanItemLocId.Clear();
		foreach (int item in arrAllLocId)
		{
			// Only the cell center is tested, so a cell whose center is just inside the zone
			// qualifies even if its edge is outside.
			if(inSafeAreaPos(GameConfig.getLocVector(item)))
			{
				if(isStoneLocId(item))
				{
					// Stone cells get weight 2 and grassland cells weight 4, against 1 for plain
					// cells.
					for( int i = 0; i < iRepeatItemInStone; i++)
					{
						arrCanItemLocId.Add(item);
					}
				}
				else if(isGrasslandLocId(item))
				{
					for( int i = 0; i < iRepeatItemInGrassland; i++)
					{
						arrCanItemLocId.Add(item);
					}
				}
				else
				{
					arrCanItemLocId.Add(item);
				}
			}
		}
	}


	void updateCanGenerateFoodLocID()
	{
		List<int> arrAllLocId = GameConfig.arrAllRoyaleLocId;
		// The pool is rebuilt from the current zone, before it shrinks when called at a warning,
		// and keeps safe cells that hold no stone.
		arrNoStoneLocId.Clear();
		foreach (int item in arrAllLocId)
		{
			if(inSafeAreaPos(GameConfig.getLocVector(item)))
			{
				if(isStoneLocId(item))
				{
                    continue;
				}
				arrNoStoneLocId.Add(item);
			}
		}
	}
	
	void generateSplitItem()
	{
		generateItemByPrefab(firePrefab);
		generateItemByPrefab(bombPrefab);
		generateItemByPrefab(telescopePrefab);
		generateItemByPrefab(batPrefab);
	}
	
	void mentionPoision(int iTurn)
	{
		// The old target becomes the start of the next spread, so each turn continues from where
		// the previous one finished.
		RoyaleSpawn.fLastPoisonRadius = RoyaleSpawn.fTarPoisonRadius;
		RoyaleSpawn.vLastPoisonCenter = RoyaleSpawn.vTarPoisonCenter;
		RoyaleSpawn.iPoisonTurn = iTurn;

        RoyaleSpawn.fTarPoisonRadius = RoyaleSpawn.fDefaultPoisonRadius / Mathf.Pow (2, iTurn);
        // arrCenterPath is ordered by turn, so turn n reads element n - 1 and turn 4 reaches the
        // final alive center.
        RoyaleSpawn.vTarPoisonCenter = arrCenterPath [iTurn - 1];

		// Only the minimap target circle moves now; the scene zone waits until beginPoision starts
		// the interpolation.
		targetPoisionCircleSprite.transform.localPosition = RoyaleSpawn.vTarPoisonCenter * RoyaleSpawn.fUiToSceneIndex;
		targetPoisionCircleSprite.transform.localScale = vDefaultTargetPoisionCircleSpriteScale * RoyaleSpawn.fTarPoisonRadius / RoyaleSpawn.fDefaultPoisonRadius;

		FightManager._instance.showSimpleTextMsg(I2.Loc.ScriptLocalization.Danger_zone_will_spread);
    }

	void beginPoision(int iTurn)
	{
		FightManager._instance.showSimpleTextMsg(I2.Loc.ScriptLocalization.Danger_zone_is_spreading);
		// Setting the start time reopens the 15-second window in updatePoisonScene.
		RoyaleSpawn.fBeginSpreadTime = Time.time;
	}
	void endPoision(int iTurn)
	{
		FightManager._instance.showSimpleTextMsg(I2.Loc.ScriptLocalization.Danger_zone_stopped_spreading);
	}
	void timeOut()
	{
	}

	public bool inMentionPoison()
	{
		if(pState == ProcessState.MenitonPoision1 || pState == ProcessState.MentionPoision2
			|| pState == ProcessState.MentionPoision3 || pState == ProcessState.MentionPoision4)
		{
			return true;
		}
		return false;
	}

	public bool inBeginPoision()
	{
		if(pState == ProcessState.BeginPoision1 || pState == ProcessState.BeginPoision2
			|| pState == ProcessState.BeginPoision3 || pState == ProcessState.BeginPoision4)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Builds a chain of iTurn centers, turn 1 first, ending at vCenter, where each circle fits
	/// inside the previous one: the allowed center distance is last radius minus current, which
	/// equals the current radius R / 2^iTurn.
	/// </summary>
	List<Vector2> getValidPathArray(Vector2 vCenter, int iTurn)
	{
		List<Vector2> arrValidPath = new List<Vector2>();
		float fCurRadius = fDefaultPoisonRadius / Mathf.Pow (2, iTurn);
		float fLastRadius = fDefaultPoisonRadius / Mathf.Pow (2, iTurn - 1);
		float fValidRadius = fLastRadius - fCurRadius;
		// Turn 1 must fit inside the full circle at the origin: its center must lie within 10.24
		// of (0,0).
		if(iTurn == 1)
		{
			Vector2 vOrgin = new Vector2(0,0);
			if(Vector2.Distance(vOrgin, vCenter) <= fValidRadius)
			{
				arrValidPath.Add(vCenter);
			}
			return arrValidPath;
		}

		// Grid search around vCenter with step half the current radius. Example, turn 4: radius
		// 1.28, step 0.64, search within 1.28.
		for(float x = vCenter.x - fValidRadius;x <= vCenter.x + fValidRadius; x += fCurRadius / 2) 
		{//尽量精确
			for(float y = vCenter.y - fValidRadius; y <= vCenter.y + fValidRadius; y += fCurRadius / 2)
			{
				Vector2 vLastPosCenter = new Vector2(x, y);
				if(Vector2.Distance(vLastPosCenter, vCenter) <= fValidRadius)
				{
					List<Vector2> arrCurPath = getValidPathArray(vLastPosCenter, iTurn - 1);
					// The first candidate that yields a full earlier chain wins; if none does, the
					// partial list returned tells the caller the path failed.
					if(arrCurPath.Count == iTurn - 1)
					{
						arrValidPath = new List<Vector2>(arrCurPath);
						arrValidPath.Add(vCenter);
						return arrValidPath;
					}
				}
			}
		}
		return arrValidPath;
	}
	void generateItemByPrefab(GameObject itemPrefab)
	{
		if(pState == ProcessState.GenItem1)
		{
			// The first wave sizes on the configured enemy count; later waves use the live snake
			// count.
			RoyaleSpawn.iItemTurnGenNum = GameConfig.pveRoyaleEnemyNum / 2;
		}
		else
		{
			RoyaleSpawn.iItemTurnGenNum = FightManager._instance.allSortSnakeList.Count;
		}
		if(itemPrefab != null)
		{
			// Per prefab per wave: count / 2 + 1. Example: 10 enemies gives 5 / 2 + 1 = 3 of each
			// prefab.
			for(int i = 0; i < iItemTurnGenNum / iTurnSplitNum + 1; i++)
			{
				Vector2 vRandomPos = randomItemPos();
				GameObject newNakeObject = (GameObject)Instantiate (itemPrefab, vRandomPos, Quaternion.identity);
			}
		}
	}
	bool isStoneLocId(int id)
	{
		if(arrStoneLocId.IndexOf(id) >= 0)
		{
			return true;
		}
		return false;
	}

	bool isGrasslandLocId(int id)
	{
		if(arrGrasslandLocId.IndexOf(id) >= 0)
		{
			return true;
		}
		return false;
	}
	Vector2 randomItemPos()
	{
		Vector2 vRandomPos = new Vector2(0,0);
		// Expects arrCanItemLocId to be non-empty; a uniform index into the weighted pool gives
		// the weighting.
		int index = UnityEngine.Random.Range(0, arrCanItemLocId.Count);
		int id = arrCanItemLocId[index];

		if(isStoneLocId(id) == true)
		{
			vRandomPos = randomItemPosByStone(id);
		}
		else if(isGrasslandLocId(id) == true)
		{
			vRandomPos = randomItemPosByGrassland(id);
		}
		else
		{
			vRandomPos = randomItemPosByOutside(id);
		}
		return vRandomPos;
	}
	Vector2 randomItemPosByOutside(int id)
	{
		Vector2 vRandomPos = new Vector2(0,0);
		// Each axis is offset by up to one full cell spacing either way, so items may land in
		// neighbouring cells.
		Vector2 vRandomSign = new Vector2(Random.Range(-GameConfig.fDistanceLocId, GameConfig.fDistanceLocId),Random.Range(-GameConfig.fDistanceLocId,GameConfig.fDistanceLocId));
		vRandomPos = GameConfig.getLocVector(id) + vRandomSign;
		return vRandomPos;
	}
	Vector2 randomItemPosByStone(int iStoneLocId)
	{
		Vector2 vRandomPos = new Vector2(0,0);
		//获取随机方向
		Vector2 vRandomSign = new Vector2(Random.Range(0, 10) - 5,Random.Range(0, 10) - 5).normalized;
		vRandomPos = GameConfig.getLocVector(iStoneLocId);
		//避免随机到石头里面去了
		vRandomPos += new Vector2(vRandomSign.x * (1.5f + Random.Range(0,1.5f)), vRandomSign.y * (1.5f + Random.Range(0,1.5f)));
		return vRandomPos;
	}
	Vector2 randomItemPosByGrassland(int iGrasslandLocId)
	{
		Vector2 vRandomPos = new Vector2(0,0);
		vRandomPos = GameConfig.getLocVector(iGrasslandLocId);
		// The integer overload excludes the upper bound, so offsets are -1.4, -0.7, 0 or 0.7.
		vRandomPos += new Vector2(Random.RandomRange(-2,2) * 0.7f, Random.RandomRange(-2,2) * 0.7f);
		return vRandomPos;
	}
	
	public void generate_alive_center ()
	{
		List<int> arrAllLocId = GameConfig.arrAllRoyaleLocId;
		int iRandomIndex = Random.Range(0, arrAllLocId.Count);
		// The chosen cell is the end of the precomputed zone path and is excluded from stone and
		// grass placement.
		iFinalAliveLocid = arrAllLocId[iRandomIndex];
	}
	public void generate_stone ()
	{
		List<int> arrAllLocId = new List<int>(GameConfig.arrAllRoyaleLocId);

		arrAllLocId.Remove(iFinalAliveLocid);//不要在中心放石头

		// Each generator excludes the other's cells, so whichever runs second avoids the first's.
		foreach (int locId in arrGrasslandLocId) 
		{
			arrAllLocId.Remove(locId);
		}
		for(int i = 0; i < iMaxStoneNum; i++)
		{
			int iRandomIndex = Random.Range(0, arrAllLocId.Count);
			int locId = arrAllLocId[iRandomIndex];
			arrAllLocId.Remove (locId);
			arrStoneLocId.Add(locId);
			GameObject newItemObject = (GameObject)Instantiate (stonePrefab, GameConfig.getLocVector(locId), Quaternion.identity);
			// 30% of stones are enlarged by 1.5.
			if(Random.RandomRange(0, 100) < 30)
			{
				newItemObject.transform.localScale *= 1.5f;
			}
			// Stops early once every candidate cell is used, so fewer than iMaxStoneNum stones are
			// placed on small maps.
			if(arrAllLocId.Count <= 0)
			{
				break;
			}
		}
	}

	public void generate_grassland()
	{
		List<int> arrAllLocId = new List<int>(GameConfig.arrAllRoyaleLocId);
		arrAllLocId.Remove(iFinalAliveLocid);//不要在中心加草地
		foreach (int locId in arrStoneLocId) 
		{
			arrAllLocId.Remove(locId);
		}
		
		for(int i = 0; i < iMaxGrasslandNum; i++)
		{
			int iRandomIndex = Random.Range(0, arrAllLocId.Count);
			int locId = arrAllLocId[iRandomIndex];
			arrAllLocId.Remove (locId);
			arrGrasslandLocId.Add(locId);
			GameObject newItemObject = (GameObject)Instantiate (grasslandPrefab, GameConfig.getLocVector(locId), Quaternion.identity);
			// Roughly 30% are halved, 30% doubled and the rest left unchanged.
			int iRandomScale = Random.RandomRange(0, 100);
			if(iRandomScale < 30)
			{
				newItemObject.transform.localScale *= 0.5f;
			}
			else if(iRandomScale < 60)
			{
				newItemObject.transform.localScale *= 2;
			}

			// Kept so beginAllGrasslandTransparent can reach every patch later.
			arrGrasslandObj.Add(newItemObject);
			if(arrAllLocId.Count <= 0)
			{
				break;
			}
		}
	}
	
	public void beginAllGrasslandTransparent()
	{
		foreach (GameObject tmpGrassland in arrGrasslandObj)
		{
			Grassland oTmpGrassland = tmpGrassland.transform.GetComponent<Grassland>();
			if(oTmpGrassland != null)
			{
				oTmpGrassland.useTelescope();
			}
		}
	}

	public List<GameObject> createRewardBagItem()
	{
		List<GameObject> arrBagItem = new List<GameObject>();
		// Ten items: three fire, three bomb, two telescope, two bat.
		List<GameObject> arrPrefab = new List<GameObject>()
		{
			firePrefab, bombPrefab, telescopePrefab, batPrefab,
			firePrefab, bombPrefab, telescopePrefab, 
			firePrefab, bombPrefab, batPrefab,
		};

		foreach (GameObject tmpPrefab in arrPrefab) 
		{
			// Each item is spawned at (100,100) and returned to the caller.
			GameObject newItemObject = (GameObject)Instantiate (tmpPrefab, new Vector2(100,100), Quaternion.identity);
			if(newItemObject != null)
			{
				arrBagItem.Add(newItemObject);
			}
		}
		return arrBagItem;
	}

	public void addRecyleItem(GameObject item)
	{
		if(item == null)
		{
			return;
		}
		// Re-adding an item resets its timer rather than adding a duplicate.
		dicRecyleItem[item] = Time.time;
	}

	public void checkRecyleItem()
	{
		// Removals are collected first because a dictionary cannot be modified while its keys are
		// being enumerated.
		List<GameObject> arrNoExistsItem = new List<GameObject>();
		List<GameObject> arrOverTimeItem = new List<GameObject>();
		foreach (GameObject item in dicRecyleItem.Keys) 
		{
			if(item == null || item.active == false)
			{
				arrNoExistsItem.Add(item);
				continue;
			}
			// Pulled food and used items are dropped from tracking without being destroyed here.
			if((FoodSpawn._instance != null &&  item.gameObject.GetComponent<PullFood>() != null && FoodSpawn._instance.isPull(item.gameObject.GetComponent<PullFood>().id))
			   || item.gameObject.GetComponent<UsedItem>() != null)
			{
				arrNoExistsItem.Add(item);
				continue;
			}
			// Example: an item added at t = 30 is destroyed at the first check with Time.time at
			// or above 40.
			if(dicRecyleItem[item] + RoyaleSpawn.iItemOverdueTime <= Time.time)// 到过期时间删除它
			{
				arrOverTimeItem.Add(item);
				continue;
			}
		}
		
		foreach (GameObject item in arrNoExistsItem) 
		{
			dicRecyleItem.Remove(item);
		}
		

		foreach (GameObject item in arrOverTimeItem) 
		{
			dicRecyleItem.Remove(item);
			// The item is deactivated before Destroy, which takes effect at the end of the frame,
			// so it vanishes immediately.
			item.SetActive(false);
			Destroy(item);
		}
	}
	

}
