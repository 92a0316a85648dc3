/*
 * Client-side avatar entity that links game and UI code to the KBEngine server. For the local
 * player, __init__ subscribes methods of the same names to in-events, so UI code can fire those
 * events and have the request forwarded to the server's base or cell part through baseCall or
 * cellCall. Replies and property changes from the server arrive in the on* and set_* methods.
 * These either re-fire them as out-events or drive SceneMgr on the avatar's snake object.
 * headAllObj is set in onEnterWorld only in free-for-all mode, and the property hooks and
 * onDestroy read it afterwards. Skills added by the server go into the shared SkillBox.inst, which
 * useTargetSkill looks up.
 */
namespace KBEngine
{
	using UnityEngine; 
	using System; 
	using System.Collections.Generic; 
	using KBEngine;

    //此模块是自动反射到插件模块。
	// Entity的操作类接口都放置在这个模块
	// 例如: 
	// 此模块中有代码: 
	//	public void request(string key, string value) 
	//	{ 
	//		baseCall("request", key, value);  
	//		cellCall("request", key, value); 
	//	} 
	// 就可以通过这个方法给服务端发起baseCall和cellCall的调用了 
	public class Avatar : EntityCommon
	{
        /// <summary>
        /// Created in __init__ with this avatar as its owner, so it is null until the engine has
        /// initialised the entity.
        /// </summary>
        public Combat combat;

        public static SkillBox skillbox = new SkillBox();

        /// <summary>This avatar's snake in the free-for-all room, from SceneMgr.onCreatePvpPlayer.</summary>
        public GameObject headAllObj;

        public Avatar()
			: base()
		{
		} 

		// 此接口为引擎内部调用， 详细请参考API手册
		// 这定义每个实体的初始化函数，包括Actor/Role/Monster等
		public override void __init__()
		{
			// 更多属性请参考API手册
			combat = new Combat(this);
			// Only the local player subscribes; other avatars visible on this client never answer
			// in-events, so a UI event reaches just one entity.
			if(isPlayer())
			{
                // Each in-event name is bound to the method of the same name on this object, so
                // renaming a method here also requires changing the string passed for it.
                Event.registerIn("relive", this, "relive");
                Event.registerIn("useTargetSkill", this, "useTargetSkill");
                Event.registerIn("jump", this, "jump");
                Event.registerIn("updatePlayer", this, "updatePlayer");
                Event.registerIn("updateUserName", this, "updateUserName");
                Event.registerIn("sendUserRecord", this, "sendUserRecord");
                Event.registerIn("reqRankList", this, "reqRankList");
                Event.registerIn("sendUserRecordToBase", this, "sendUserRecordToBase");
                Event.registerIn("reqEnemyName", this, "reqEnemyName");
                Event.registerIn("publicAvatarRPC", this, "publicAvatarRPC");
                Event.registerIn("wantEnterPvpFreeRoom", this, "wantEnterPvpFreeRoom");
                Event.registerIn("playerGameOver", this, "playerGameOver");
                Event.registerIn("updatePlayerLen", this, "updatePlayerLen");
                Event.registerIn("updatePlayerExtInfo", this, "updatePlayerExtInfo");
                Event.registerIn("addPlayerKill", this, "addPlayerKill");
                Event.registerIn("reqChatHistory", this, "reqChatHistory");
                Event.registerIn("sendChatMsg", this, "sendChatMsg");

            }

		}

		public override void onDestroy()
		{
			// The check matches __init__, since only the player registered handlers and so only it
			// has anything to remove.
			if(isPlayer())
			{
				Event.deregisterIn(this);
			}
			// An avatar that goes (another client's out of the room, or this one at a disconnect) dies in the room.
			SceneMgr.GetInstance().playerDie(headAllObj);
		}

        /// <summary>
        /// The byte is passed through unchanged to the cell's relive method; nothing is checked on
        /// the client.
        /// </summary>
        public void relive(byte type)
        {
            cellCall("relive", type);
        }

        /*
         * 发送skillID使用技能的请求到服务端
         */
        public bool useTargetSkill(int skillID, int targetID)
        {
            // An unknown ID ends the call with false before any server request or log message.
            Skill skill = SkillBox.inst.get(skillID);
            if (null == skill)
                return false;

            // The target is wrapped by its entity ID alone.
            SCEntityObject scEntityObject = new SCEntityObject(targetID);

            // When the cast check fails, nothing is sent, and the failure is only written to the
            // debug log.
            if(skill.validCast(this, scEntityObject))
            {
                skill.use(this, scEntityObject);
                return true;
            }

            Dbg.DEBUG_MSG(className + "::useTargetSkill: skillID=" + skillID + ", targetID=" + targetID + ". is failed!");
            return false;
        }

        public void jump()
        {
            cellCall("jump");
        }

        /*
         * 其他角色跳动(角色跳跃和平时跑动是一样的状态,需要更新判断)
         */
        public virtual void onJump()
        {
            Dbg.DEBUG_MSG(className + "::onJump: " + id);
            Event.fireOut("otherAvatarOnJump", new object[] { this });
        }

        /// <summary>
        /// Only the local copy of the entity is changed and nothing is sent to the server; the yaw
        /// goes into direction.z.
        /// </summary>
        public virtual void updatePlayer(float x, float y, float z, float yaw)
        {
            position.x = x;
            position.y = y;
            position.z = z;

             direction.z = yaw;
        }

        /*
         * 添加技能
         */
        public virtual void onAddSkill(int skillID)
        {
            Dbg.DEBUG_MSG(className + "::onAddSkill(" + skillID + ")");
            Event.fireOut("onAddSkill", new object[] { this });
            // The name is just the ID with a space appended, for example 1000101 becomes "1000101
            // ".
            Skill skill = new Skill();
            skill.id = skillID;
            skill.name = skillID + " ";

            // Every listed ID except 1 gets a range of 20. ID 1 and unlisted IDs keep whatever
            // canUseDistMax a new Skill starts with.
            switch (skillID)
            {
                case 1:  // 普通攻击

                    break;
                case 1000101:  // 剑飞斜天下

                    skill.canUseDistMax = 20;
                    break;
                case 2000101: // 乱风破

                    skill.canUseDistMax = 20;
                    break;
                case 3000101:  // 乾坤挪移功

                    skill.canUseDistMax = 20;
                    break;
                case 4000101:  // 破碎神拳

                    skill.canUseDistMax = 20;
                    break;
                case 5000101:  // 霞光一闪

                    skill.canUseDistMax = 20;
                    break;
                case 6000101:  // 破神刀

                    skill.canUseDistMax = 20;
                    break;
                default:
                    break;
            }

            // The skill goes into the shared SkillBox.inst, the same box useTargetSkill reads, not
            // into this avatar's own skillbox field.
            SkillBox.inst.add(skill);
        }

        /*
         * 移除技能
         */
        public virtual void onRemoveSkill(int skillID)
        {
            Dbg.DEBUG_MSG(className + "::onRemoveSkill(" + skillID + ")");
            Event.fireOut("onRemoveSkill", new object[] { this });
            SkillBox.inst.remove(skillID);
        }

        public override void onEnterWorld()
		{
			base.onEnterWorld();
			if(isPlayer())
			{
                // Only the local player announces itself, passing the app's entity_uuid, its
                // entity id and the entity.
                Event.fireOut("onAvatarEnterWorld", new object[] { KBEngineApp.app.entity_uuid, this.id, this });
			}
			// Entering the free-for-all room's world gives the avatar its snake; in an offline fight (a late login)
			// onCreatePvpPlayer would add a second player snake.
			if (FightManager.mode == GameConfig.pvpFreeMode) headAllObj = SceneMgr.GetInstance().onCreatePvpPlayer(this);

		}

        public void updateUserName(string newName)
        {
            // The server's confirmation comes back through onUpdateUserName, which passes the new
            // name on to the UI.
            this.cellCall("updateUserName", new object[] { newName });
        }

        public void onUpdateUserName(string newName)
        {
            Event.fireOut("onUpdateUserName", new object[] { this, newName });
        }

        public void reqChatHistory()
        {
            this.baseCall("reqChatHistory");
        }

        public void sendChatMsg(string cMsg)
        {
            this.baseCall("sendChatMsg", new object[] { cMsg });
        }

        public void onReqChatHistory(object infos)
        {
            Event.fireOut("onReqChatHistory", new object[] { this, infos });
        }

        public void onSendChatMsg(object infos)
        {
            // The same payload is fired under two out-event names so that two separate listeners
            // each receive every chat message.
            Event.fireOut("onAddAChatMsg", new object[] { this, infos });
            Event.fireOut("onMainReceiveChatMsg", new object[] { this, infos });
        }

        public void reqRankList(string cRankType)
        {
            this.baseCall("reqRankList", new object[] { cRankType });
        }

        public void reqEnemyName()
        {
            this.baseCall("reqEnemyName");
        }

        public void playerGameOver()
        {
            this.baseCall("playerGameOver");
        }

        public void updatePlayerLen(int iBodyLen)
        {
            this.cellCall("updatePlayerLen", new object[] { iBodyLen });
        }

        public void updatePlayerExtInfo(double directionX, double directionY, double speed, double sendTime)
        {
            this.cellCall("updatePlayerExtInfo", new object[] { directionX, directionY, speed, sendTime });
        }

        public void addPlayerKill(int winEntityId, int iAddCnt, string winName, string loseName)
        {
            this.cellCall("addPlayerKill", new object[] { winEntityId, iAddCnt, winName, loseName });
        }

        public void sendUserRecord(string key, int value)
        {
            this.cellCall("sendUserRecord", new object[] { key, value});
        }

        public void sendUserRecordToBase(string key, int value, string cName)
        {
            this.baseCall("sendUserRecordToBase", new object[] { key, value, cName });
        }

        /// <summary>
        /// infos must be a dictionary whose "values" entry is a list of dictionaries with string
        /// "name" and "value" entries. Any other shape throws on the casts or key lookups. Example:
        /// values [{name:"a", value:"10", x:…}] becomes one entry {name:"a", value:"10"}, and other
        /// keys are dropped.
        /// </summary>
        public void onReqRankList(object cRankType, object infos)
        {
            List<Dictionary<string, string>> rankInfos = new List<Dictionary<string, string>>();

            List<object> rankList = (List<object>)((Dictionary<String, object>)infos)["values"];
            for (int i = 0; i < rankList.Count; i++)
            {
                Dictionary<string, string> rankInfo = new Dictionary<string, string>();

                Dictionary<string, object> dictRankInfo = (Dictionary<String, object>)rankList[i];
                rankInfo["name"] = (string)dictRankInfo["name"];
                rankInfo["value"] = (string)dictRankInfo["value"];

                rankInfos.Add(rankInfo);
            }

            // The rank type is cast to string here, so the UI receives plain typed data rather
            // than raw objects.
            Event.fireOut("onReqRankList", new object[] { this, (string)cRankType, rankInfos});
        }

        public void onReqEnemyName(object infos)
        {
            Event.fireOut("onReqEnemyName", new object[] { this, infos });
        }

        public void killSoundInfo(object oAllKill, object oContinueKill, object oWinName, object oLoseName)
        {
            Event.fireOut("killSoundInfo", new object[] { this, oAllKill, oContinueKill, oWinName, oLoseName});
            // The casts assume the server sends two ints and two strings; other types throw after
            // the out-event has already fired.
            SceneMgr.GetInstance().serverSendKillSoundInfo((int)oAllKill, (int)oContinueKill, (string)oWinName, (string)oLoseName);
        }

        public void wantEnterPvpFreeRoom()
        {
            this.baseCall("wantEnterPvpFreeRoom");
        }

        public void publicAvatarRPC(string csRpcName,string csData,string callType)
        {
            // If any argument is empty, the call is dropped with no log; a null argument throws on
            // Length.
            if (csRpcName.Length > 0 && csData.Length > 0 && callType.Length > 0)
            {
                // The data always travels as a single string argument, whichever remote method is
                // named.
                if (callType == "cell")
                {
                    this.cellCall(csRpcName, new object[] { csData } );
                }
                else if (callType == "base")
                {
                    this.baseCall(csRpcName, new object[] { csData });
                }
                else
                {
                    // Only "cell" and "base" are accepted; any other call type is logged and
                    // nothing is sent.
                    UnityEngine.Debug.Log("error publicAvatarRPC callName: "+csRpcName);
                }
            }
        }

        public void onPublicAvatarRPC(string scCallName, string scData)
        {
            // Server messages for other avatars on this client are ignored.
            if (!this.isPlayer())
            {
                return;
            }

            // An empty call name is dropped, but empty data is still passed on.
            if (scCallName.Length <= 0)
            {
                return;
            }

            Event.fireOut("onPublicAvatarRPC", new object[] { this, scCallName, scData });
        }

        // Server property changes, passed on to Login as the out-events of the same name.
        public void set_maxClassicLength(object old) { firePropSet("maxClassicLength"); }
        public void set_maxClassicKill(object old) { firePropSet("maxClassicKill"); }
        public void set_maxLimitLength(object old) { firePropSet("maxLimitLength"); }
        public void set_maxLimitKill(object old) { firePropSet("maxLimitKill"); }
        public void set_maxPvpFreeLength(object old) { firePropSet("maxPvpFreeLength"); }
        public void set_maxPvpFreeKill(object old) { firePropSet("maxPvpFreeKill"); }
        public void set_classicLengthRank(object old) { firePropSet("classicLengthRank"); }
        public void set_classicKillRank(object old) { firePropSet("classicKillRank"); }
        public void set_limitLengthRank(object old) { firePropSet("limitLengthRank"); }
        public void set_limitKillRank(object old) { firePropSet("limitKillRank"); }
        public void set_maxPveRoyaleChicken(object old) { firePropSet("maxPveRoyaleChicken"); }
        public void set_maxPveBlockScore(object old) { firePropSet("maxPveBlockScore"); }
        /// <summary>
        /// These four properties share one out-event, set_common_prop, which carries the property
        /// name, the new value and the old value, unlike the ones above, which each get their own
        /// event without the old value.
        /// </summary>
        public void set_gold(object old) { fireCommonProp("gold", old); }
        public void set_libao(object old) { fireCommonProp("libao", old); }
        public void set_removead(object old) { fireCommonProp("removead", old); }
        public void set_useSkin(object old) { fireCommonProp("useSkin", old); }

        // The room's values reach the avatar's snake; the login's first values come before it has one.
        public void set_bodyLen(object old) { SceneMgr.GetInstance().setBodyLen(headAllObj, (int)getDefinedProperty("bodyLen")); }
        public void set_name(object old) { if (headAllObj != null) SceneMgr.GetInstance().setHeadName(headAllObj, (string)getDefinedProperty("name")); }
        /// <summary>
        /// The value is read back from the defined property and cast to int, rather than taken from
        /// the old parameter.
        /// </summary>
        public void set_kill(object old) { SceneMgr.GetInstance().setKill(headAllObj, (int)getDefinedProperty("kill")); }
        /// <summary>
        /// Only x and y of the entity position are passed, so z is dropped when the snake's target
        /// is set.
        /// </summary>
        public void set_position(object old) { if (headAllObj != null) SceneMgr.GetInstance().setOtherPlayerTargetPosition(this, headAllObj, new Vector2(position.x, position.y)); }

    }
}
