/*
 * Drives movement and networking for a head object whose behaviour depends on the game mode and
 * the gameObject tag. For the local "Player", it keeps a run flag and a direction and advances the
 * head along transform.up. In pvpFreeMode it also sends direction, speed, position and length
 * through KBEngine events. For an "OtherPlayer", setOtherPlayerTargetPosition stores the received
 * position and speed, plus a rolling window of send/receive time pairs; getPredictTime,
 * getPredictPostion, getNormalizedDirection and calCurrentPosition extrapolate from that shared
 * state. In pveRoyaleMode, wantUseItem and confirmUseItem use bag items under a one-second
 * cooldown, whose remaining fraction FixedUpdate reports each step.
 */
using System.Collections;
using UnityEngine;

public class InputMgr : MonoBehaviour {
	private bool bRun = false;
	private Vector2 vNormalizedDirection = new Vector2(1, 0);
	private Vector2 vOtherTargetPosition = new Vector2(1, 0);
	private Vector2 vOtherTargetDirection = new Vector2(1, 0);
	private Vector2 vPlayerPostion = new Vector2(1, 0);
	private float fAIEnemyRunEndTime = 0;
	private int iPlayerLen = GameConfig.defaultBodyLen;
    
	/// <summary>
	/// Together with fSendInterval, this limits updatePlayerLen events to one per 0.3 seconds.
	/// </summary>
	private float fLastSendLenTime = 0;

	public double SecondPerTick = 10000000; // 1tick = 100ns

	private float fSendInterval = 0.3f;

	/// <summary>
	/// Holds SendRecTimePair entries, oldest first; addSendTime trims it to iMaxAvarageSize (30)
	/// entries.
	/// </summary>
	private ArrayList arrSendRecTime = new ArrayList();
	private float fLastSendTime = 0;
	private float fLastSpeed = 0;
	/// <summary>
	/// Upper bound in seconds for getPredictTime; calCurrentPosition stops extrapolating once the
	/// prediction reaches it.
	/// </summary>
	private float fMaxPredictTime = 0.5f;
	private int iMaxAvarageSize = 30;
	private float fLastUseItemTime = 0;
	/// <summary>
	/// Static, so every InputMgr shares the one-second interval, while each instance keeps its own
	/// fLastUseItemTime.
	/// </summary>
	private static float fMinUseItemInterval = 1.0f;
	private float fLastMoveSpeed = GameConfig.speed;

	/// <summary>
	/// fSendTime comes from the update's sendTime argument and fRecTime from local Time.time, so
	/// each difference holds the network delay plus any offset between the two clocks.
	/// </summary>
	private class SendRecTimePair
	{
		public float fSendTime;
		public float fRecTime;
	}

	/// <summary>
	/// Resets run, AI-timer, length and timing state, so prediction starts again from an empty
	/// sample window.
	/// </summary>
	void Start () {
		bRun = false;
		fAIEnemyRunEndTime = 0;
		iPlayerLen = GameConfig.defaultBodyLen;

		fLastSendLenTime = 0;
		arrSendRecTime = new ArrayList();
		fLastSendTime = 0;
		fLastSpeed = 0;
	}

	void FixedUpdate () {
		if (gameObject.tag != "Player") {
			return;
		}

		if (FightManager._instance == null) {
			return;
		}

		// 更新按钮CD
		float fNow = Time.time;
		float fCdPercentage = 0;

		// With fLastUseItemTime = 10 and now = 10.25, the last branch gives (11 - 10.25) / 1 =
		// 0.75. Before any use, fLastUseItemTime is 0, so the rate is 0 once Time.time reaches 1.
		if (fNow >= fLastUseItemTime + fMinUseItemInterval) {
			fCdPercentage = 0;
		} else if (fNow <= fLastUseItemTime) {
			fCdPercentage = 1.0f;
		} else {
			fCdPercentage = (fLastUseItemTime + fMinUseItemInterval - fNow) / fMinUseItemInterval;
		}

		FightManager._instance.refreshBtnCdRate(fCdPercentage);
	}

	/// <summary>
	/// In the PvE-style modes, the Player follows bRun unless bTestAIPlayer puts it on the AI
	/// timer; an "enemy" runs while fAIEnemyRunEndTime is in the future. In pvpFreeMode, an
	/// OtherPlayer counts as running when its last reported speed exceeds the walking speed. Every
	/// other mode and tag combination gives false.
	/// </summary>
	public bool isRun()
    {
		if (FightManager.mode == GameConfig.classicMode || 
			FightManager.mode == GameConfig.limitMode || 
			FightManager.mode == GameConfig.pveRoyaleMode) {
			if (gameObject.tag == "Player") {
				// 测试给人操作的时候
				if (GameConfig.bTestAIPlayer) {
					if (fAIEnemyRunEndTime > Time.time) {
						return true;
					}
					return false;
				}
				return bRun;
			} else if (gameObject.tag == "enemy") {
				if (fAIEnemyRunEndTime > Time.time) {
					return true;
				}
				return false;
			}
		} else if (FightManager.mode == GameConfig.pvpFreeMode) {
			if (gameObject.tag == "Player") {
				return bRun;
			} else if (gameObject.tag == "OtherPlayer") {
				if (fLastSpeed > GameConfig.speed) {
					return true;
				} else {
					return false;
				}
			}
		}

		return false;
	}

	public bool needForceMove() {
		if (FightManager.mode == GameConfig.pvpFreeMode) {
			if (gameObject.tag == "OtherPlayer") {
				// Measures against the parent transform, which calCurrentPosition also uses as the
				// OtherPlayer's current position.
				float fDis = Vector2.Distance(vOtherTargetPosition, transform.parent.position);
				if (fDis > GameConfig.fForceMoveDistance) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Mean of fRecTime - fSendTime over the window, or 0 when empty. For example, pairs (5.0,
	/// 105.2) and (5.3, 105.4) give (100.2 + 100.1) / 2 = 100.15.
	/// </summary>
	public float getNetworkAvarageDiffTime() {
		float fAvarageTime = 0;
		float fTempTime = 0;
		if (arrSendRecTime.Count <= 0) {
			return fAvarageTime;
		}

		for (int i = 0; i < arrSendRecTime.Count; i++) {
			fTempTime += (((SendRecTimePair)arrSendRecTime[i]).fRecTime - ((SendRecTimePair)arrSendRecTime[i]).fSendTime);
		}

		fAvarageTime = fTempTime / arrSendRecTime.Count;

		return fAvarageTime;
	}

	public float getPredictTime() {
		float fPredictTime = 0;

		// Integer division makes the threshold 15, so prediction stays at 0 until at least 16
		// samples exist.
		if (arrSendRecTime.Count <= iMaxAvarageSize / 2) {
			return fPredictTime;
		}

		// 用本地recv时间算
		fPredictTime = getCurrentSecond() - getNetworkAvarageDiffTime() - fLastSendTime;

		if (fPredictTime < 0) {
			fPredictTime = 0;
		} else if (fPredictTime > fMaxPredictTime) {
			fPredictTime = fMaxPredictTime;
		}

		return fPredictTime;
	}

	public Vector3 getPredictPostion() {
		float fPredictTime = getPredictTime();
		// Uses vNormalizedDirection, which getNormalizedDirection overwrites for an OtherPlayer.
		// For example, target (2,3), direction (1,0), speed 4 and t = 0.25 give (3,3,0).
		float fPredictX = vOtherTargetPosition.x + vNormalizedDirection.x * fLastSpeed * fPredictTime;
		float fPredictY = vOtherTargetPosition.y + vNormalizedDirection.y * fLastSpeed * fPredictTime;
		return new Vector3(fPredictX, fPredictY, 0);
	}

	public Vector2 getNormalizedDirection()
    {
		if (FightManager.mode == GameConfig.classicMode || 
			FightManager.mode == GameConfig.limitMode || 
			FightManager.mode == GameConfig.pveRoyaleMode) {
			
		} else if (FightManager.mode == GameConfig.pvpFreeMode) {
			if (gameObject.tag == "Player") {
				// 自己用自己的normal
			} else if (gameObject.tag == "OtherPlayer") {
				// Points from the parent's current position toward the predicted point and stores
				// the result, so the next prediction reuses it. If both points coincide, Unity's
				// normalized yields a zero vector.
				Vector3 vPredictPostion = getPredictPostion();
				vNormalizedDirection = new Vector2(
					vPredictPostion.x - transform.parent.position.x, 
					vPredictPostion.y - transform.parent.position.y);
				vNormalizedDirection = vNormalizedDirection.normalized;
			}
		}

		// In the PvE modes and for the local Player, this returns the value last stored by
		// setDirection.
		return vNormalizedDirection;
	}

	public Vector3 calCurrentPosition(float fTargetSpeed) {
		// CurrentSpeed > 0
		float fCurrentSpeed = fTargetSpeed;
		// Clamps into [GameConfig.speed, GameConfig.runSpeed]. For example, with speeds 3 and 6, a
		// target of 8 becomes 6 and a target of 1 becomes 3.
		if (fCurrentSpeed > GameConfig.runSpeed) {
			fCurrentSpeed = GameConfig.runSpeed;
		} else if (fCurrentSpeed < GameConfig.speed) {
			fCurrentSpeed = GameConfig.speed;
		}

		fLastMoveSpeed = fCurrentSpeed;

		Vector3 vPosition = new Vector3(0, 0, 0);
		if (FightManager.mode == GameConfig.classicMode || 
			FightManager.mode == GameConfig.limitMode || 
			FightManager.mode == GameConfig.pveRoyaleMode) {

			// Moves one fixed step along the facing direction, with z forced to 0.
			vPosition = new Vector3(
				transform.position.x + transform.up.x * fCurrentSpeed * Time.fixedDeltaTime, 
				transform.position.y + transform.up.y * fCurrentSpeed * Time.fixedDeltaTime, 0);
		} else if (FightManager.mode == GameConfig.pvpFreeMode) {
			if (gameObject.tag == "Player") {
				vPosition = new Vector3(
					transform.position.x + transform.up.x * fCurrentSpeed * Time.fixedDeltaTime, 
					transform.position.y + transform.up.y * fCurrentSpeed * Time.fixedDeltaTime, 0);
			} else if (gameObject.tag == "OtherPlayer") {
				// Below the cap, the object moves halfway toward the predicted point each call. At
				// the cap, the samples are stale, so the object stays put. Tags that match no
				// branch get the origin.
				if (getPredictTime() < fMaxPredictTime)
				{
					Vector3 newDir = getPredictPostion();
					vPosition = Vector3.Lerp(transform.parent.position, newDir , 0.5f);
				}
				else
				{
					vPosition = transform.parent.position;
				}
			}
		}

		return vPosition;
	}

	public void startRun() {
		bRun = true;
	}

	public void stopRun() {
		bRun = false;
	}

	public void setAIEnemyRunEndTime(float fEndtime) {
		fAIEnemyRunEndTime = fEndtime;
	}

	public void setDirection(Vector2 vTargetDirection) {
		// Stores a unit vector so that callers may pass any length.
		vNormalizedDirection = vTargetDirection.normalized;
	}

    /// <summary>
    /// 设置其他玩家的位置和方向
    /// </summary>
    /// <param name="vTargetPostion"></param>
    /// <param name="directionX"></param>
    /// <param name="directionY"></param>
    /// <param name="speed"></param>
    /// <param name="sendTime"></param>
	public void setOtherPlayerTargetPosition(Vector2 vTargetPostion, float directionX, float directionY, float speed, float sendTime) {
		vOtherTargetPosition = vTargetPostion;

		setOtherPlayerTargetDirection(new Vector2(directionX, directionY));
		fLastSpeed = speed;

		// Each sample pairs this update's send time with its arrival, so it spans the network
		// delay; the newest send time is kept in fLastSendTime for prediction.
		addSendTime(sendTime);
		fLastSendTime = sendTime;
	}


    /// <summary>
    /// 获取当前时间（秒）
    /// </summary>
    /// <returns></returns>
	public float getCurrentSecond() {
		return Time.time;
	}

	public void addSendTime(float sendTime) {
		SendRecTimePair pair = new SendRecTimePair();
		pair.fRecTime = getCurrentSecond();
		pair.fSendTime = sendTime;
		
		arrSendRecTime.Add(pair);
		if (arrSendRecTime.Count > iMaxAvarageSize) {
			// When the 31st pair arrives, RemoveRange(0, 1) drops the oldest one.
			arrSendRecTime.RemoveRange(0, arrSendRecTime.Count - iMaxAvarageSize);
		}	
	}

	public void setOtherPlayerTargetDirection(Vector2 vTargetDirection) {
		vOtherTargetDirection = vTargetDirection;
	}

	public Vector2 getOtherPlayerTargetPosition() {
		return vOtherTargetPosition;
	}

	public void setPlayerPosition() {
		Transform headall = gameObject.transform.parent;

		if (FightManager.mode != GameConfig.pvpFreeMode) {
			return;
		}
		//这个方法不是每一帧都调用的，调用后是循环运行的，需要判断gameobject的tag
		if (transform.gameObject.tag != "Player") {
			return;
		}

		// Sends facing, speed and the local Time.time as the send timestamp, then sends the parent
		// position with two zero values.
		KBEngine.Event.fireIn ("updatePlayerExtInfo", new object[] {
            transform.up.x,
            transform.up.y,
			transform.GetComponent<head>().speed,
			getCurrentSecond()
        });
		KBEngine.Event.fireIn ("updatePlayer", new object[] {
			headall.position.x,
			headall.position.y,
			0f,
			0f
		});
	}

	public void setPlayerLen(GameObject headAllObj, int iBodyLen) {
		Transform headall = gameObject.transform.parent;
		if (FightManager.mode == GameConfig.pvpFreeMode) {
			//这个方法不是每一帧都调用的，调用后是循环运行的，需要判断gameobject的tag
			if (transform.gameObject.tag != "Player") {
				return;
			}

			// With fLastSendLenTime = 2.0, a call at 2.3 is skipped because of the >= test, while
			// a call at 2.31 sends.
			if (fLastSendLenTime + fSendInterval >= Time.time) {
				return;
			}
		
			KBEngine.Event.fireIn ("updatePlayerLen", new object[] {
				iBodyLen
			});
			fLastSendLenTime = Time.time;
		} else {
			// Outside pvpFreeMode the length goes to EventMgr with no throttling or tag check.
			transform.GetComponent<EventMgr>().setPlayerLen(iBodyLen);
		}
	}

	/// <summary>
	/// Only arms the bat's target check around the parent head; confirmUseItem removes that check
	/// before it tests for a target.
	/// </summary>
	public void wantUseItem() {
		if (FightManager.mode != GameConfig.pveRoyaleMode) {
			return;
		}

		if (gameObject.tag != "Player") {
			return;			
		}

		Bag bag = gameObject.transform.GetComponent<Bag>();
		GameObject item = bag != null ? bag.getItem() : null;               //获取道具
		if (item == null || bag == null) {                  //道具如果是空的话，直接返回
			return;
		}

		if (item.tag == "bat") {
			item.GetComponent<Bat>().addCheckBatAttackCircle(transform.parent.gameObject);
		} 
	}

	public void confirmUseItem() 
	{
		if (FightManager.mode != GameConfig.pveRoyaleMode) {
			return;
		}

		// Unlike wantUseItem, enemies may confirm too, so AI heads share this path and the
		// cooldown.
		if (gameObject.tag != "Player" && gameObject.tag != "enemy") {
			return;
		}

		Bag bag = gameObject.transform.GetComponent<Bag>();
		GameObject item = bag != null ? bag.getItem() : null;               //获取道具
		if (item == null || bag == null) {                  //道具如果是空的话，直接返回
			return;
		}

		if (Time.time < fLastUseItemTime + fMinUseItemInterval) {     //还在cd时间内
			return;
		}

		if (item.tag == "bat") {
			item.GetComponent<Bat>().delCheckBatAttackCircle(transform.parent.gameObject);
			bool bRet = item.GetComponent<Bat>().canUseItem(transform.position, transform.parent.gameObject);
			// A failed bat use returns before fLastUseItemTime is set, so it costs no cooldown;
			// only the Player sees the message.
			if (!bRet) {
				if (gameObject.tag == "Player") {
					FightManager._instance.showSimpleTextMsg(I2.Loc.ScriptLocalization.No_Target);
				}
				return;
			}
		}

		fLastUseItemTime = Time.time;

		bag.removeItem();     //设置使用过的道具的属性
		FightManager._instance.refreshItemBtn(); 

		// UsedItem records the parent head as the item's owner.
		item.AddComponent<UsedItem> ();     //添加可使用道具类
		UsedItem usedItem = item.GetComponent<UsedItem>();
		usedItem.setFromHeadAll(transform.parent.gameObject);   //定义道具来自自己

		FoodSpawn.remove_move_food(item);		//从FoodSpawn类的食物队列中删除使用过的道具
		
		// The pull behaviour is removed so that a used item no longer acts like food being dragged
		// in.
		PullFood pullComponent = item.GetComponent<PullFood> ();	        //类似磁铁这种需要拖动吃身体的东西
		if (pullComponent != null) {
			Destroy (pullComponent);			
		}

		// The owner name is read from the parent's "name" child and copied onto bat, bomb and fire
		// scripts.
		string name = transform.parent.transform.Find("name").GetComponent<HeadName>().cName;

		bool bFromPlayer = false;
		if (transform.tag == "Player") {
			bFromPlayer = true;
		}
		if (item.tag == "telescope") 
		{
			Telescope script = item.GetComponent<Telescope>();
			if (transform.tag == "Player") {
				script.useItem(true);
			} else {
				script.useItem(false);
			}
		} 
		else if (item.tag == "bat") 
		{
			Bat script = item.GetComponent<Bat>();
			script.useItem(gameObject.transform.position);
			script.cFromName = name;
			script.bFromPlayer = bFromPlayer;
		} 
		else if (item.tag == "bomb") 
		{
			Bomb script = item.GetComponent<Bomb>();
			script.useItem(gameObject.transform.position, gameObject.transform.up);
			script.cFromName = name;
			script.bFromPlayer = bFromPlayer;
		}
		else if (item.tag == "fire") 
		{
			Fire script = item.GetComponent<Fire>();
			script.useItem(gameObject.transform.position, gameObject.transform.up);
			script.cFromName = name;
			script.bFromPlayer = bFromPlayer;
		}
		if (item != null) {
			// Retagging means the tag branches above no longer match this object.
			item.tag = "usedItem";
		}
	}

	/// <summary>
	/// Unlike the two-argument setPlayerLen, this overload only stores the value and sends nothing.
	/// </summary>
	public void setPlayerLen(int _iPlayerLen) {
		iPlayerLen = _iPlayerLen;
	}
}
