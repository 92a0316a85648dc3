/*
 * Turns collisions and match events for one snake head into outcomes that depend on
 * FightManager.mode and on the head's tag ("Player", "enemy" or "OtherPlayer"). Deaths go through
 * head.checkCanGameOver for the local player and head.pveDie for AI snakes, and
 * FightManager._instance posts the kill and death messages. In classic and limit modes the pveCal
 * helpers update the killer's kill counters locally. In pvp mode the checkPvp helpers fire
 * "addPlayerKill" through KBEngine.Event instead, and other players' snakes are never ended here.
 * Food and item pickups grow the snake through BodyManager or fill its Bag, and the pvp setters
 * apply length and name updates to a snake.
 */
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;


/// <summary>
/// Sits on the head object, next to the head, BodyManager and Bag components. Its parent is the
/// snake root: that root has a child called "name" holding HeadName, add_body_len receives it, and
/// body.headObj is compared against it.
/// </summary>
public class EventMgr : MonoBehaviour {
	#region mono
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void forceMovePostion()
    {
    }
    #endregion


    #region 碰撞判定
    /// <summary>
    /// Acts only in royale mode. The player is ended with checkCanGameOver(true) and an enemy with
    /// pveDie(true), and the danger-zone message is posted whatever the tag, OtherPlayer included.
    /// </summary>
    public void subBodyLenToZero()
    {
        if (FightManager.mode == GameConfig.pveRoyaleMode) 
        {
            // The name is read from this snake's own parent, so the message names the snake that
            // died.
            string cKillName = transform.parent.transform.Find("name").GetComponent<HeadName>().cName;
            if (transform.tag == "Player")
            {
                gameObject.GetComponent<head>().checkCanGameOver(true);
            }
            else if (transform.tag == "enemy")
            {
                gameObject.GetComponent<head>().pveDie(true);                
            }
            FightManager._instance.showSimpleTextMsgOneName(cKillName, ScriptLocalization.died_in_danger_zone);
        }
    }

    public void headCollideRock(Collider rock)
    {

        // In classic and limit modes a rock ends the player or an enemy, with no kill credit and
        // no message.
        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            if (transform.tag == "Player")
            {
                gameObject.GetComponent<head>().checkCanGameOver(true);
            }

            else if (transform.tag == "enemy") {
                gameObject.GetComponent<head>().pveDie(true);
            }
        }
        else if(FightManager.mode == GameConfig.pvpFreeMode)
        {
            if (transform.tag == "Player")
            {
                gameObject.GetComponent<head>().checkCanGameOver(true);
            }
            else if (transform.tag == "OtherPlayer") { }
        }
        else if (FightManager.mode == GameConfig.pveRoyaleMode) {
            string cKillName = transform.parent.transform.Find("name").GetComponent<HeadName>().cName;
            if (transform.tag == "Player")
            {
                gameObject.GetComponent<head>().checkCanGameOver(true);
            }
            else if (transform.tag == "enemy")
            {
                gameObject.GetComponent<head>().pveDie(true);
            }
            FightManager._instance.showSimpleTextMsgOneName(cKillName, ScriptLocalization.were_killed_by_stone);
        }
    }

    /// <summary>
    /// Acts only in royale mode. The snake dies first, and then the hitting weapon's type is found
    /// by checking the Bat, Fire and Bomb components in that order. The first one present supplies
    /// the attacker's name for the rich kill message and is exploded, so at most one weapon reacts
    /// to each hit.
    /// </summary>
    public void headCollideUsedItem(Collider usedItem)
    {
        string cKillName = string.Empty;
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            UsedItem iUsedItem = usedItem.gameObject.GetComponent<UsedItem>();
            cKillName = transform.parent.transform.Find("name").GetComponent<HeadName>().cName;
            // A snake is never harmed by an item it launched itself. When the collider has no
            // UsedItem, this check is skipped and the hit counts.
            if (iUsedItem != null && iUsedItem.getFromHeadAll() == transform.parent.gameObject)
            {
                return;
            }
            if (transform.tag == "Player")
            {
                // Unlike a rock or the danger zone, a weapon hit passes false to checkCanGameOver.
                gameObject.GetComponent<head>().checkCanGameOver(false);
            }
            //其他玩家不处理这里
            else if (transform.tag == "enemy")
            {
                gameObject.GetComponent<head>().pveDie(true);
            }
        }
        else {
            return;
        }

        if (usedItem.gameObject == null) {
            return;
        }

        if (usedItem.gameObject.GetComponent<Bat>() != null)
        {
            FightManager._instance.showBattleRoyaleRichKill(usedItem.gameObject.GetComponent<Bat>().cFromName, cKillName, usedItem.gameObject.GetComponent<Bat>().bFromPlayer, "bat");
            usedItem.gameObject.GetComponent<Bat>().explode();
        }            
        else if (usedItem.gameObject.GetComponent<Fire>() != null)
        {
            FightManager._instance.showBattleRoyaleRichKill(usedItem.gameObject.GetComponent<Fire>().cFromName, cKillName, usedItem.gameObject.GetComponent<Fire>().bFromPlayer, "fire");
            usedItem.gameObject.GetComponent<Fire>().explode();
        }
        else if (usedItem.gameObject.GetComponent<Bomb>() != null)
        {
            FightManager._instance.showBattleRoyaleRichKill(usedItem.gameObject.GetComponent<Bomb>().cFromName, cKillName, usedItem.gameObject.GetComponent<Bomb>().bFromPlayer, "bomb");
            usedItem.gameObject.GetComponent<Bomb>().explode();
        }
    }

    #region pveCal
    /// <summary>
    /// Credits a kill to the snake that owns the body segment this head ran into. That owner is the
    /// killer, and this snake is the victim.
    /// </summary>
    void pveCalKillSoundByBody(Collider body)
    {
        if (body.transform.GetComponent<body>().headObj != null)
        {
            if (body.transform.GetComponent<body>().headObj.transform.Find("head").transform.tag == "enemy" || body.transform.GetComponent<body>().headObj.transform.Find("head").transform.tag == "Player")
            {
                bool bMe = false;
                //先记录killer是不是me 这里killer是在击中方
                if (body.transform.GetComponent<body>().headObj.transform.Find("head").transform.tag == "Player")
                {
                    // Only kills by the local player raise the global FightManager.kill counter,
                    // and bMe tells showKillMsg that the local player is the killer.
                    bMe = true;

                    FightManager.kill++;
                }
                head iHead = body.transform.GetComponent<body>().headObj.transform.Find("head").GetComponent<head>();
                iHead.iAllKill++;
                // The streak counts kills made within 60 seconds of the previous one. For example,
                // kills at times 10, 50 and 130 give iContinueKill values of 1, 2 (50 ≤ 70) and 1
                // (130 > 110).
                if (iHead.iLastKillTime > 0)//说明击杀过一次以上
                {
                    if (Time.time <= iHead.iLastKillTime + 60f)//连续击杀
                    {
                        iHead.iContinueKill++;
                    }
                    else
                    {
                        iHead.iContinueKill = 1;
                    }
                }
                else//第一次击杀
                {
                    iHead.iContinueKill = 1;
                }
                iHead.iLastKillTime = Time.time;

                // cMyName is the victim, this snake, and cBodyName is the killer.
                string cMyName = this.transform.parent.Find("name").GetComponent<HeadName>().cName;
                string cBodyName = body.transform.GetComponent<body>().headObj.transform.Find("head").parent.Find("name").GetComponent<HeadName>().cName;
                //死亡list
                bool bHave = FightManager._instance.showKillMsg(iHead.iAllKill, iHead.iContinueKill, cBodyName, cMyName, bMe);
                // The victim's name is removed from arrUsedEnemyName whatever showKillMsg returns.
                FightManager.arrUsedEnemyName.Remove(cMyName);
                // When showKillMsg returns false, a simple "killer Kill victim" line is shown and
                // the killer's sound is played instead.
                if (!bHave)
                {
                    //击杀提示
                    FightManager._instance.showSimpleTextMsgTwoName(cBodyName, ScriptLocalization.Kill, cMyName);

                    AudioSource source = iHead.source;
                    if (source != null)
                        source.Play();
                }
            }
        }
    }

    /// <summary>
    /// Does the same bookkeeping as pveCalKillSoundByBody, but the killer is the head collided with
    /// directly rather than the owner of a body segment.
    /// </summary>
    void pveCalKillSoundByHead(Collider head)
    {
        if (head.transform != null)
        {
            if (head.transform.tag == "enemy" || head.transform.tag == "Player")
            {
                bool bMe = false;
                //先记录killer是不是me 这里killer是在击中方
                if (head.transform.tag == "Player")
                {
                    bMe = true;

                    FightManager.kill++;
                }
                head iHead = head.transform.GetComponent<head>();
                iHead.iAllKill++;
                if (iHead.iLastKillTime > 0)//说明击杀过一次以上
                {
                    if (Time.time <= iHead.iLastKillTime + 60f)//连续击杀
                    {
                        iHead.iContinueKill++;
                    }
                    else
                    {
                        iHead.iContinueKill = 1;
                    }
                }
                else//第一次击杀
                {
                    iHead.iContinueKill = 1;
                }
                iHead.iLastKillTime = Time.time;

                string cMyName = this.transform.parent.Find("name").GetComponent<HeadName>().cName;
                string cHeadName = head.transform.parent.Find("name").GetComponent<HeadName>().cName;
                //死亡list
                bool bHave = FightManager._instance.showKillMsg(iHead.iAllKill, iHead.iContinueKill, cHeadName, cMyName, bMe);
                FightManager.arrUsedEnemyName.Remove(cMyName);
                if(!bHave)
                {
                    //击杀提示
                    FightManager._instance.showSimpleTextMsgTwoName(cHeadName, ScriptLocalization.Kill, cMyName);

                    AudioSource source = iHead.source;
                    if (source != null)
                        source.Play();
                }
            }
        }
    }
    #endregion

    #region comMethod

    /// <summary>
    /// The pvp counterpart of the kill credit. Local counters and streaks are left alone, and a
    /// kill of 1 for the killer's entityId is reported through the "addPlayerKill" event, followed
    /// by the killer's name and then the victim's name. The killer's sound is played with no check
    /// on any message result.
    /// </summary>
    void checkPvpCalKillSoundByHead(Collider colHead)
    {
        int iEntityId = 0;
        if (colHead != null)
        {
            if (colHead.transform.tag == "OtherPlayer")
            {
                head iHead = colHead.transform.GetComponent<head>();
                iEntityId = iHead.entityId;

                //死亡list
                string cMyName = this.transform.parent.Find("name").GetComponent<HeadName>().cName;
                string cHeadName = colHead.transform.parent.Find("name").GetComponent<HeadName>().cName;
                KBEngine.Event.fireIn("addPlayerKill", iEntityId, 1, cHeadName, cMyName);//自方备份

                AudioSource source = iHead.source;
                if (source != null)
                    source.Play();
            }
        }
    }
    /// <summary>
    /// Does the same as checkPvpCalKillSoundByHead, with the killer found through the body
    /// segment's headObj.
    /// </summary>
    void checkPvpCalKillSoundByBody(Collider body)
    {
        int iEntityId = 0;
        if (body.transform.GetComponent<body>().headObj != null)
        {
            if (body.transform.GetComponent<body>().headObj.transform.Find("head").transform.tag == "OtherPlayer")
            {
                head iHead = body.transform.GetComponent<body>().headObj.transform.Find("head").GetComponent<head>();
                iEntityId = iHead.entityId;

                //死亡list
                string cMyName = this.transform.parent.Find("name").GetComponent<HeadName>().cName;
                string cBodyName = body.transform.GetComponent<body>().headObj.transform.Find("head").parent.Find("name").GetComponent<HeadName>().cName;
                KBEngine.Event.fireIn("addPlayerKill", iEntityId, 1, cBodyName, cMyName);

                AudioSource source = iHead.source;
                if (source != null)
                    source.Play();
            }
        }
    }

    void serverBroadKill(int iKill)
    {
    }
    #endregion


    /**判断撞头
	 * 
	 */
    public void headCollideBody(Collider body)
    {
        // This BodyManager grows the eater when it runs over a dead segment, in every mode.
        BodyManager csBodyManager = transform.GetComponent<BodyManager>();
        if (csBodyManager == null)
            Debug.Log("can't find bodyManager");

        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            // A dead segment is food, not an obstacle: eating it adds 3 segments and destroys it,
            // whatever the tag.
            if (body.gameObject.GetComponent<body>().isDie)
            {
                // 撞到长度为0的身体时变长三段（这个之后活着的蛇撞到不同模型死亡的蛇快速变长的方式也为如此）
                csBodyManager.add_body_len(transform.parent.gameObject, 3);
                Destroy(body.gameObject);
            }
            else
            {
                //自撞自己
                if (body.gameObject.GetComponent<body>().headObj == transform.gameObject.transform.parent.gameObject) { return; }//撞到自己了。忽略掉这个失误
                // In classic and limit modes, a player who hits a live body dies without crediting
                // the body's owner.
                if (transform.tag == "Player")
                {
                    gameObject.GetComponent<head>().checkCanGameOver(false);
                }

                // The isDie check means that once an enemy has died, further contacts credit no
                // further kill. The kill is credited before pveDie runs.
                if (transform.tag == "enemy" && !((head)gameObject.GetComponent("head")).isDie)
                {
                    pveCalKillSoundByBody(body);
                    gameObject.GetComponent<head>().pveDie(true);
                }
            }
        }
        else if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            if (body.gameObject.GetComponent<body>().isDie)
            {
                // 撞到长度为0的身体时变长三段（这个之后活着的蛇撞到不同模型死亡的蛇快速变长的方式也为如此）
                csBodyManager.add_body_len(transform.parent.gameObject, 3);
                Destroy(body.gameObject);
            }
            else
            {
                //自撞自己
                if (body.gameObject.GetComponent<body>().headObj == transform.gameObject.transform.parent.gameObject) { return; }//撞到自己了。忽略掉这个失误
                if (transform.tag == "Player")
                {
                    // The kill report is skipped when bPlayerStopMoveFlag is set, when iGameOver
                    // is already set, or when inNotDieTime() is true. checkCanGameOver(false)
                    // still runs in every case.
                    if (!FightManager.bPlayerStopMoveFlag && !transform.GetComponent<head>().iGameOver && !transform.GetComponent<head>().inNotDieTime()) {
                        checkPvpCalKillSoundByBody(body);
                    }
                    gameObject.GetComponent<head>().checkCanGameOver(false);
                }

                if (transform.tag == "OtherPlayer") {
                    //客户端控制为了避免和服务器相冲突，始终由自己控制自己的蛇，所以其他玩家永远不控制自己
                }
            }
        }
        else if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            if (body.gameObject.GetComponent<body>().isDie)
            {
                // 撞到长度为0的身体时变长三段（这个之后活着的蛇撞到不同模型死亡的蛇快速变长的方式也为如此）
                csBodyManager.add_body_len(transform.parent.gameObject, 3);
                Destroy(body.gameObject);
            }
            else
            {
                //自撞自己
                if (body.gameObject.GetComponent<body>().headObj == transform.gameObject.transform.parent.gameObject) { return; }//撞到自己了。忽略掉这个失误
                // A player whose game is already over has had its death and its message.
                if (transform.tag == "Player" && gameObject.GetComponent<head>().iGameOver) { return; }
                // From here on, the traffic-accident message is posted for every tag that reaches
                // this point.
                string cKillName = transform.parent.transform.Find("name").GetComponent<HeadName>().cName;

                if (transform.tag == "Player")
                {
                    gameObject.GetComponent<head>().checkCanGameOver(false);
                }
                //其他玩家不处理这里
                else if (transform.tag == "enemy" && !((head)gameObject.GetComponent("head")).isDie)
                {
                    gameObject.GetComponent<head>().pveDie(true);
                }
                FightManager._instance.showSimpleTextMsgOneName(cKillName, ScriptLocalization.died_of_a_traffic_accident);
            }
        }
    }

    /**头撞头
	 * 
	 */
    public void headCollideHead(Collider head)
    {
        // In classic and limit modes a head-on hit ends only the snake that owns this component.
        // The other head runs its own handler.
        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode)
        {
            if (transform.tag == "Player")
            {
                // Random.Range with ints returns 0 to 99, so "<= 90" matches 91 of 100 values. The
                // player survives 91% of head-on hits with an enemy and always dies against any
                // other tag.
                if (head.gameObject.tag == "enemy" && Random.Range(0, 100) <= 90)
                {
                }
                else
                {
                    gameObject.GetComponent<head>().checkCanGameOver(false);
                }
            }

            else if (transform.tag == "enemy")
            {
                if (!((head)gameObject.GetComponent("head")).isDie)
                {
                    // The head that was hit is credited as the killer before this enemy dies.
                    pveCalKillSoundByHead(head);
                    gameObject.GetComponent<head>().pveDie(true);
                }
            }
            else if (transform.tag == "OtherPlayer")
            {
                Debug.Log("pve模式下,出现了其他玩家,bug了");
            }
        }
        else if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            // This follows the same pattern as the pvp body case: the kill is reported only under
            // the same three conditions, and the game-over check always runs.
            if (transform.tag == "Player")
            {
                if (!FightManager.bPlayerStopMoveFlag && !transform.GetComponent<head>().iGameOver && !transform.GetComponent<head>().inNotDieTime()) {
                    checkPvpCalKillSoundByHead(head);
                }
                gameObject.GetComponent<head>().checkCanGameOver(false);
            }
            else if (transform.tag == "OtherPlayer")
            {
                //客户端控制为了避免和服务器相冲突，始终由自己控制自己的蛇，所以其他玩家永远不控制自己
            }
            else if (transform.tag == "enemy")
            {
                Debug.Log("pvp模式下,出现了ai,bug了");
            }
        }

        // This is a separate if rather than an else-if. Since mode holds one value, it acts as a
        // third branch: royale gives no kill credit and posts the message for every tag.
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            string cKillName = transform.parent.transform.Find("name").GetComponent<HeadName>().cName;

            if (transform.tag == "Player")
            {
                gameObject.GetComponent<head>().checkCanGameOver(false);
            }
            //其他玩家不处理这里
            else if (transform.tag == "enemy")
            {
                gameObject.GetComponent<head>().pveDie(true);
            }
            else if (transform.tag == "OtherPlayer")
            {
                Debug.Log("pve模式下,出现了其他玩家,bug了");
            }
            FightManager._instance.showSimpleTextMsgOneName(cKillName, ScriptLocalization.died_of_a_traffic_accident);
        }
    }

    /// <summary>
    /// Notifies KBEngine only for the local player in pvp mode. Any other mode or tag does nothing.
    /// </summary>
    public void playerGameOver()
    {
        if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            if (transform.tag == "Player")
            {
                KBEngine.Event.fireIn("playerGameOver");
            }
        }
    }

    /// <summary>
    /// Delegates straight to head.pvpDie, with no mode or tag check.
    /// </summary>
    public void playerPvpDie()
    {
        ((head)transform.GetComponent("head")).pvpDie();
    }

    //-----with items--------
    public void headCollideItem(Collider item)
    {
        // Without a Bag the method returns before the item is touched, so the item stays in the
        // moving-food list and keeps being pulled.
        Bag csBag = transform.GetComponent<Bag>();
        if (csBag == null)
        {
            Debug.Log("can't find bag");
            return;
        }

        // Items share the moving-food list and the PullFood pulling with food, so both are stopped
        // before the pickup is handled.
        FoodSpawn.remove_move_food(item.gameObject);
        item.gameObject.GetComponent<PullFood>().stop_pull();

        // The item goes into the bag only in royale mode, and only the local player's item buttons
        // are refreshed.
        if (FightManager.mode == GameConfig.pveRoyaleMode) {
            csBag.addItem(item.gameObject);
            if (gameObject.tag == "Player")
            {
                FightManager._instance.refreshItemBtn();
            }
        }
    }
    //-----with items--------


    public void headCollideFood(Collider food)
    {
        BodyManager csBodyManager = transform.GetComponent<BodyManager>();
        if (csBodyManager == null)
        {
            Debug.Log("can't find bodyManager");
            return;
        }

        FoodSpawn.remove_move_food(food.gameObject);
        food.gameObject.GetComponent<PullFood>().stop_pull();

        if (FightManager.mode == GameConfig.classicMode || FightManager.mode == GameConfig.limitMode || FightManager.mode == GameConfig.pveRoyaleMode)
        {
            // Eaten food is not destroyed. FoodSpawn moves it elsewhere when an instance exists,
            // so the amount of food stays the same.
            if (FoodSpawn._instance != null)
                FoodSpawn._instance.foodFindAnotherPos(food.gameObject);

            csBodyManager.add_body_len(transform.parent.gameObject, 1);
        }
        else if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            if (FoodSpawn._instance != null)
                FoodSpawn._instance.foodFindAnotherPos(food.gameObject);

            // In pvp mode only the local player grows by eating. setPlayerLen is the method here
            // that writes bodyLen for the other snakes.
            if (gameObject.tag == "Player")
            {
                csBodyManager.add_body_len(transform.parent.gameObject, 1);
            }
        }
    }

    /// <summary>
    /// For any snake not tagged "Player", bodyLen is overwritten with the given value, while the
    /// local player keeps its own count. The body is then rebuilt through check_update_body, and
    /// the rank is refreshed when FightManager and the parent exist.
    /// </summary>
    public void setPlayerLen(int iBodyLen)
    {

        if (transform.tag != "Player") { gameObject.GetComponent<BodyManager>().bodyLen = iBodyLen; }
        gameObject.transform.GetComponent<BodyManager>().check_update_body(gameObject.transform.parent.gameObject);

        if (FightManager._instance != null && gameObject != null && gameObject.transform.parent != null)
            FightManager._instance.update_snake_rank(gameObject.transform.parent.gameObject);
    }

    /// <summary>
    /// Passes the name on to the HeadName on the snake's "name" child.
    /// </summary>
    public void setPlayerName(string headName)
    {
        gameObject.transform.parent.Find("name").GetComponent<HeadName>().setPvpName(headName);
    }

    #endregion



    #region pveRoyale
    /// <summary>
    /// usedItem must carry a Bomb component, because its cFromName and bFromPlayer are read with no
    /// null check. Here an enemy is ended with pveDie(false), where the other handlers pass true.
    /// </summary>
    public void bombExplode(GameObject oFromHeadAll, GameObject usedItem)
    {
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            if (transform.tag == "Player")
            {
                gameObject.GetComponent<head>().checkCanGameOver(false);
                FightManager._instance.showBattleRoyaleRichKill(usedItem.gameObject.GetComponent<Bomb>().cFromName, transform.parent.transform.Find("name").GetComponent<HeadName>().cName, usedItem.gameObject.GetComponent<Bomb>().bFromPlayer, "bomb");
            }
            //其他玩家不处理这里
            else if (transform.tag == "enemy")
            {
                gameObject.GetComponent<head>().pveDie(false);
                FightManager._instance.showBattleRoyaleRichKill(usedItem.gameObject.GetComponent<Bomb>().cFromName, transform.parent.transform.Find("name").GetComponent<HeadName>().cName, usedItem.gameObject.GetComponent<Bomb>().bFromPlayer, "bomb");
            }
        }
    }

    /// <summary>
    /// Acts only in royale mode: the player is ended with checkCanGameOver(true) and an enemy with
    /// pveDie(true).
    /// </summary>
    public void onlyMyself()
    {
        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            if (transform.tag == "Player")
            {
                // bTestAIPlayer is cleared before checkCanGameOver runs, so that call always sees
                // it as false.
                if (GameConfig.bTestAIPlayer) { GameConfig.bTestAIPlayer = false; }
                gameObject.GetComponent<head>().checkCanGameOver(true);
            }
            //其他玩家不处理这里
            else if (transform.tag == "enemy")
            {
                gameObject.GetComponent<head>().pveDie(true);
            }
        }
    }
    #endregion


}
