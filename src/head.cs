/*
 * Drives a snake head each physics step. It reads a steering direction from InputMgr, turns toward
 * it at a rate limited by the tail's scale, picks run or normal speed, and moves the parent object
 * through InputMgr. While running, it drops food at the tail and shortens the body at fixed
 * intervals. Trigger contacts are sorted by tag and passed to EventMgr. Death scatters items and
 * body pieces through Bag and BodyManager. A player's game over first checks spawn protection and
 * a relive offer before loading the gameOver scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class head : MonoBehaviour
{
    public float speed;//刷新间隔
    private float rx;
    private float ry;
    public Sprite bodySprite;
    private BodyManager bodyManager;
    /// <summary>
    /// Seconds of continuous running since the last dropped food; reset whenever the snake stops
    /// running.
    /// </summary>
    private float runClock;
    /// <summary>
    /// Running interval between dropped foods; Start picks it by game mode.
    /// </summary>
    private float runStep;

    private int bodySpriteIndex;

    private float iXOrigRate;
    private float iYOrigRate;

    public bool isDie;

    public AudioClip enemyDieMusic;
    public AudioClip endMusic;
    public AudioSource source;

    //tmp use
    public bool iGameOver;

    /// <summary>
    /// Time.time at which spawn protection ends; it stays 0 until createProtectBg runs, so the head
    /// is not protected before that.
    /// </summary>
    public float notDieEndTime;
    public int iContinueKill;
    public float iLastKillTime;
    public int iAllKill;

    public int entityId;

    /// <summary>
    /// Static, so the scene lookup below runs once and every head clones the same template.
    /// </summary>
    public static GameObject pullFoodObj;

    /// <summary>
    /// Defaults set before Start, which reassigns speed, the scale rates and runStep.
    /// </summary>
    public head()
    {
        speed = GameConfig.speed;
        runStep = GameConfig.runBloodInterval;
        iXOrigRate = 0.5f;
        iYOrigRate = 0.5f;
    }

    private void Start()
    {
        bodyManager = transform.GetComponent<BodyManager>();
        speed = GameConfig.speed;

        if (GameConfig.GetInstance() == null)
        {
            Debug.Log("singlton failed");
        }

        // Only Player and OtherPlayer heads register with FightManager and get an AudioSource, so
        // enemy heads keep source null and game_over plays no end music for them.
        if (transform.tag == "Player" || transform.tag == "OtherPlayer")
        {
            FightManager._instance.addSnake(transform.parent.gameObject);
            source = gameObject.GetComponent<AudioSource>();
            source.clip = enemyDieMusic;
        }
        if (transform.tag == "Player")
        {
            createProtectBg();
        }

        // The parent is the snake root, so its scale replaces the 0.5 defaults.
        iXOrigRate = transform.parent.localScale.x;
        iYOrigRate = transform.parent.localScale.y;

        //挂接被拖拽的东西
        if (pullFoodObj == null)
        {
            pullFoodObj = GameObject.Find("pullFoodObj").gameObject;
        }
        if (pullFoodObj != null)
        {
            // Each head gets its own copy at the root's local origin, so the copy follows the
            // snake.
            GameObject tmpPullFoodObj = Instantiate(pullFoodObj, new Vector2(transform.parent.position.x, transform.parent.position.y), Quaternion.identity) as GameObject;
            tmpPullFoodObj.transform.parent = transform.parent;
            tmpPullFoodObj.transform.localPosition = new Vector3(0, 0, 0);
        }

        if(FightManager.mode == GameConfig.pveRoyaleMode)
        {
            runStep = GameConfig.runBloodIntervalForRoyale;
        }else
        {
            runStep = GameConfig.runBloodInterval;
        }
    }

    //盾牌
    private GameObject tmpProtectBgObj = null;

    /// <summary>
    /// Creates this head's shield once and reuses it afterwards. Each call shows the shield and
    /// extends protection to protectTime from now. If FightManager or its shield prefab is missing,
    /// it returns early and notDieEndTime stays unchanged.
    /// </summary>
    public void createProtectBg()
    {
        if (FightManager._instance == null || FightManager._instance.protectBgObj == null)
        {
            return;
        }
        if (tmpProtectBgObj == null)
        {
            tmpProtectBgObj = Instantiate(FightManager._instance.protectBgObj, new Vector2(transform.parent.position.x, transform.parent.position.y), Quaternion.identity) as GameObject;
            tmpProtectBgObj.transform.parent = transform.parent;
            tmpProtectBgObj.transform.localPosition = new Vector3(0,0,0);
        }
        
        tmpProtectBgObj.SetActive(true);
        notDieEndTime = Time.time + GameConfig.protectTime;
        // An earlier window's pending hide would end the renewed one early.
        CancelInvoke("destoryProtectBg");
        Invoke("destoryProtectBg", GameConfig.protectTime);
    }

    private void destoryProtectBg()
    {
        if(tmpProtectBgObj != null)
        {
            tmpProtectBgObj.SetActive(false);
        }
    }

    public bool inNotDieTime()
    {
        // The inclusive comparison keeps the head protected through the exact end instant.
        if (Time.time <= notDieEndTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a signed angle. Vector3.Cross on the 2D inputs gives z = from.x*to.y - from.y*to.x.
    /// For from up (0,1) and to right (1,0), z = -1, so the result is +90. A clockwise target
    /// therefore gives a positive angle.
    /// </summary>
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        Vector3 cross = Vector3.Cross(from, to);
        float fromto = Vector2.Angle(from, to);
        return cross.z > 0 ? -fromto : fromto;
    }

    private void FixedUpdate()
    {
        float angle = 0;
        float num = 1;
        float x = 1;

        Vector2 direction = transform.GetComponent<InputMgr>().getNormalizedDirection();
        // Speed is zeroed each step and set again below, unless an early return happens first.
        speed = 0;
        // After game over the head stops moving but still reports its position every step.
        if (iGameOver)
        {
            transform.GetComponent<InputMgr>().setPlayerPosition();
            return;
        }
        if (bodyManager == null)
        {
            bodyManager = transform.GetComponent<BodyManager>();
        }
        // A forced move puts the head and body at InputMgr's target position and skips steering
        // and speed for this step.
        if (transform.GetComponent<InputMgr>().needForceMove())
        {
            forceMove();
            return;
        }
        angle = VectorAngle(transform.up, direction);
        // A positive angle means the target is clockwise, so num -1 rotates clockwise about z.
        if (angle > 0)
        {
            num = -1;
        }
        else
        {
            num = 1;
        }

        // Beyond 27/scale degrees, the head turns at 540/scale degrees per second. Between 5
        // degrees and that threshold, it turns the whole angle in one step. At 5 degrees or less
        // it does not turn. For example, with scale 1 and a fixed step of 0.02, an angle of 90
        // turns 10.8 degrees this step, and an angle of 20 turns 20 at once.
        float scale = bodyManager.getLastBodyScale();
        Vector3 Dir = Vector3.forward;
        if (Mathf.Abs(angle) > 27f / scale)
        {
            Dir = Vector3.forward * Time.fixedDeltaTime * 540f * num / scale;
        }
        else if (Mathf.Abs(angle) > 5)
        {
            Dir = Vector3.forward * Mathf.Abs(angle) * num;
        }
        // Dir left at Vector3.forward marks the case where no turn is needed.
        if (Dir != Vector3.forward)
        {
            transform.Rotate(Dir, Space.Self);
        }
        // Running needs run input and a body longer than the default. Otherwise runClock resets,
        // so the next run starts a fresh interval.
        if (gameObject.transform.GetComponent<InputMgr>().isRun() && bodyManager.bodyLen > GameConfig.defaultBodyLen)
        {
            speed = GameConfig.runSpeed;
            check_run_left_food();
        }
        else
        {
            speed = GameConfig.speed;
            runClock = 0;
        }

        // A player held by bPlayerStopMoveFlag stays in place, but its position is still reported
        // below.
        if(transform.tag == "Player" && FightManager.bPlayerStopMoveFlag)
        {

        }else
        {
            Move();
        }
        transform.GetComponent<InputMgr>().setPlayerPosition();
    }

    //每x秒吐出一个食物
    private void check_run_left_food()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step. With runStep 0.5 and
        // a step of 0.02, food drops about every 25 steps.
        runClock += Time.deltaTime;
        if (runClock >= runStep)
        {
            runClock = 0;
            if (bodyManager != null && FoodSpawn._instance != null)
            {
                // Food appears at the last body piece using this head's sprite index, and then the
                // body loses one length unit.
                FoodSpawn._instance.create_food_pos(bodyManager.get_last_body(), get_body_sprite_index());
                bodyManager.sub_body_len(transform.parent.gameObject, 1);
            }
        }
    }

    public void Move()
    {
        // InputMgr computes the new position from speed, and the whole snake root moves, not just
        // the head.
        transform.parent.position = transform.GetComponent<InputMgr>().calCurrentPosition(speed);
    }

    public void forceMove()
    {
        transform.parent.position = transform.GetComponent<InputMgr>().getOtherPlayerTargetPosition();
        bodyManager.forceMove();
    }

    /// <summary>
    /// Royale rocks act when a live snake head leaves them. OnTriggerEnter ignores that tag, so
    /// this is its only handler.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag != "royaleRock")
            return;
        if (isDie)
            return;
        if (transform.gameObject.tag != "Player" && transform.gameObject.tag != "enemy" && transform.gameObject.tag != "OtherPlayer")
            return;
        transform.GetComponent<EventMgr>().headCollideRock(other);
    }
    
    /*	检测是否吃到食物，机器碰到蛇身
        脑袋碰撞检测*/
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "royaleRock")
            return;
        if (isDie)
            return;
        if (transform.gameObject.tag != "Player" && transform.gameObject.tag != "enemy" && transform.gameObject.tag != "OtherPlayer")
            return;
        // Food is tested apart from the chain below. No later tag equals food, so a food contact
        // reaches only this handler.
        if (other.gameObject.tag == "food")
        {
            transform.GetComponent<EventMgr>().headCollideFood(other);
        }

        if (other.gameObject.tag == "rock")
        {
            transform.GetComponent<EventMgr>().headCollideRock(other);
        }
        else if (other.gameObject.tag == "Player" || other.gameObject.tag == "enemy" || other.gameObject.tag == "OtherPlayer")
        {
            transform.GetComponent<EventMgr>().headCollideHead(other);
        }
        else if (other.gameObject.tag == "usedItem")
        {
            transform.GetComponent<EventMgr>().headCollideUsedItem(other);
        }else if(other.gameObject.tag == "fire" || other.gameObject.tag == "bomb" || other.gameObject.tag == "telescope" || other.gameObject.tag == "bat")
        {
            transform.GetComponent<EventMgr>().headCollideItem(other);
        }else if(other.gameObject.tag == "body")
        {
            transform.GetComponent<EventMgr>().headCollideBody(other);
        }
    }

    //遥控器添加
    void OnEnable()
    {
        // Only the player subscribes to joystick events. The unconditional removals in OnDisable
        // and OnDestroy are no-ops otherwise, because delegate removal matches by target and
        // method.
        if (transform.tag != "Player")
            return;
        EasyJoystick.On_JoystickMove += new EasyJoystick.JoystickMoveHandler(OnJoystickMove);
        EasyJoystick.On_JoystickMoveEnd += new EasyJoystick.JoystickMoveEndHandler(OnJoystickMoveEnd);
        EasyJoystick.On_JoystickMoveStart += new EasyJoystick.JoystickMoveStartHandler(OnJoystickMoveStart);
    }

    void OnDisable()
    {
        EasyJoystick.On_JoystickMove -= new EasyJoystick.JoystickMoveHandler(OnJoystickMove);
        EasyJoystick.On_JoystickMoveEnd -= new EasyJoystick.JoystickMoveEndHandler(OnJoystickMoveEnd);
        EasyJoystick.On_JoystickMoveStart -= new EasyJoystick.JoystickMoveStartHandler(OnJoystickMoveStart);
    }

    void OnDestroy()
    {
        EasyJoystick.On_JoystickMove -= new EasyJoystick.JoystickMoveHandler(OnJoystickMove);
        EasyJoystick.On_JoystickMoveEnd -= new EasyJoystick.JoystickMoveEndHandler(OnJoystickMoveEnd);
        EasyJoystick.On_JoystickMoveStart -= new EasyJoystick.JoystickMoveStartHandler(OnJoystickMoveStart);
    }

    void OnJoystickMoveStart(MovingJoystick move)
    {
        if (move.joystickName == "joystick")
        {
        }
    }

    void OnJoystickMoveEnd(MovingJoystick move)
    {
        if (move.joystickName == "joystick")
        {
        }
    }

    void OnJoystickMove(MovingJoystick move)
    {
        if (transform.tag != "Player")
            return;
        if (move.joystickName != "joystick")
            return;
        float joyPositionX = move.joystickAxis.x;
        float joyPositionY = move.joystickAxis.y;
        // A centred stick is ignored, so the last direction is kept; any other position is
        // normalized before it is stored.
        if (joyPositionY != 0 || joyPositionX != 0)
        {
            Vector2 direction = new Vector2(joyPositionX, joyPositionY);
            direction = direction.normalized;
            gameObject.transform.GetComponent<InputMgr>().setDirection(direction);
        }
    }

    public void pveDie(bool bNeedCreateAgain = true)
    {
        die();
    }

    public void pvpDie()
    {
        die();
    }

    /// <summary>
    /// isDie is set before anything else, so repeated calls return at once even when a later step
    /// exits early. The enemy is removed from EnemySpawn, bag items are scattered, and then the
    /// body manager is unregistered before its pieces are scattered.
    /// </summary>
    public void die()
    {
        if (isDie)
        {
            return;
        }
        isDie = true;
        if (transform.parent.gameObject == null)
        {
            return;
        }
        //球球随机分解
        Bag bag = transform.GetComponent<Bag>();
        EnemySpawn._instance.del_a_enemy(transform.parent.gameObject);
        if (bag != null)
        {
            bag.randomPosAllItem();
        }

        if (bodyManager == null)
        {
            Debug.Log("not find bodyManager name: " + transform.parent.gameObject.name);
            return;
        }
        AllBodyManager.remove_all_body_man(bodyManager);
        bodyManager.random_all_body();
    }

    //尾巴展示用
    public int get_body_sprite_index()
    {
        return bodySpriteIndex;
    }

    /// <summary>
    /// In AI test mode, or after game over, nothing happens. A forced call ends the game and then
    /// stops at one of the later checks, since relive needs !bForceOver. A normal call is skipped
    /// while movement is stopped or protection lasts. Otherwise it offers relive when ads are not
    /// removed and FightManager allows it, and ends the game if not.
    /// </summary>
    public void checkCanGameOver(bool bForceOver)
    {
        if (GameConfig.bTestAIPlayer)
        {
            return;
        }
        if (iGameOver)
        {
            return;
        }
        if(bForceOver)
        {
            game_over();
        }
        //避免返回又有广告，又能复活
        if (FightManager.bPlayerStopMoveFlag)
        {
            return;
        }

        if(inNotDieTime())
        {
            return;
        }

        //是否已经是会员，不展示广告
        if (!AdmobDlg._instance.userRemoveAd() && !bForceOver && FightManager._instance.checkCanRelive())
        {
            //复活
            FightManager._instance.startReliveCountDown();
            return;
        }

        game_over();
    }

    public void game_over()
    {
        // The iGameOver guard makes the end sequence run only once.
        if (iGameOver)
            return;
        iGameOver = true;

        if (endMusic != null && source != null)
        {
            source.clip = endMusic;
            source.Play();
        }

        //通知逻辑执行game over逻辑
        FightManager.royaleRank = RoyaleSpawn._instance.getRoyaleRankByGameover();
        transform.GetComponent<EventMgr>().playerGameOver();
        // Other modes wait one second before loading the scene, check the video ad, and show the
        // win label for royale rank 1 or better. Free mode loads the scene at once.
        if (FightManager.mode != GameConfig.pvpFreeMode)//free模式不需要game over面板
        {
            Invoke("delayJumpGameOver", 1f);
            AdmobDlg._instance.checkLoadVideo();
            if (FightManager.royaleRank <= 1 && FightManager.mode == GameConfig.pveRoyaleMode)
            {
                FightManager._instance.showWinLabel();
            }
        }else
        {
            delayJumpGameOver();
        }
    }

    private void delayJumpGameOver()
    {
        Application.LoadLevel("gameOver");
    }

    IEnumerator jumpGameOver()
    {
        yield return new WaitForSeconds(0.5f);
        ResourceMgr.getInstance().LoadScene("gameOver");
    }
}
