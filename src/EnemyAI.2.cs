/*
 * Steers an AI snake by handing a direction vector to the InputMgr on its "head" child. On each
 * trigger entry, the other object's tag picks the new direction. The snake turns away from
 * detectors, players, other enemies and live bodies of other snakes, and heads toward dead bodies,
 * food and, in royale mode, pickups. Limit and classic modes use commonAI and royale mode uses
 * royaleAI. A clock and responseTime pair throttles reactions: each reaction resets the clock and
 * sets how long later non-rock triggers are ignored. In royale mode, Update also turns the snake
 * inward near the outer poison edge and toward the poison centre when it is outside the safe area.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

    /// <summary>
    /// Seconds clock must reach before the next non-rock trigger is acted on; each reaction
    /// overwrites it.
    /// </summary>
    public float responseTime = 0.2f;
    /// <summary>
    /// Seconds since the last reaction; Update advances it and every reaction resets it to 0.
    /// </summary>
    float clock;
    /// <summary>
    /// Current steering direction as a unit vector; Start replaces this initial value.
    /// </summary>
    Vector2 aiDir = new Vector2(1f, 0f);

    /// <summary>
    /// Time of the last dead-body hit, used to spot two such hits within 0.25 s.
    /// </summary>
    float lastCollideDieBodyTime = 0;
    public float fDebugLastCollideBodyTime = 0;
    /// <summary>
    /// Earliest Time.time at which checkOutScene measures again.
    /// </summary>
    float fNextCheckOutSceneTime = 0;

	// Use this for initialization
	void Start () {
        // Random.Range with ints excludes the upper bound, so each component is in -5..4 before
        // normalizing; for example, (3, -4) becomes (0.6, -0.8).
        aiDir = new Vector2( Random.Range(0, 10)-5, Random.Range(0, 10) - 5).normalized;
	}
	
	// Update is called once per frame
	void Update () {
        // The clock advances in every mode, but the edge and safe-area steering below runs only in
        // royale mode.
        clock += Time.deltaTime;

        if(FightManager.mode == GameConfig.pveRoyaleMode)
        {
            // Near the outer edge, the inward turn takes this frame and the safe-area check is
            // skipped.
            if(checkOutScene())
            {
                // move to safe area
                return;
            }
            
            //check not in safe area
            runToSafeArea();
        }
    }

    //check outside scene
    private bool checkOutScene()
    {
        // Between scheduled checks this reports "not near the edge".
        if(Time.time <= fNextCheckOutSceneTime)
        {
            return false;
        }
        // fOut is the distance left to the circle of radius fDefaultPoisonRadius around the
        // origin, and fTime is how long that takes at runSpeed. Example: radius 50, distance 45,
        // speed 10 gives 0.5 s, so no turn and the next check is in 0.5 s. At distance 49 it gives
        // 0.1 s < 0.2, so the snake turns. Outside the circle both values are negative, so the
        // check runs every frame and turns every time.
        var fOut = RoyaleSpawn.fDefaultPoisonRadius - Vector2.Distance(this.transform.position, new Vector2(0, 0));
        var fTime = fOut/GameConfig.runSpeed;
        fNextCheckOutSceneTime = Time.time + fOut/GameConfig.runSpeed;
        if(fTime < 0.2f)
        {
            // Negating the position points back at the origin; the turn is held for 1 s.
            aiDir = new Vector2(-this.transform.position.x, -this.transform.position.y);
            aiDir = aiDir.normalized;
            clock = 0;
            responseTime = 1;
            set_enemy_ai_direction();
            return true;
        }
        return false;
    }

    private bool runToSafeArea()
    {
        // Runs every royale frame without the clock throttle, so while outside the safe area the
        // heading toward vNowPoisonCenter is reapplied each frame, held for 0.5 s.
        if(RoyaleSpawn._instance.inSafeAreaObj(this.gameObject))
        {
            return false;
        }
        aiDir = (Vector2)RoyaleSpawn.vNowPoisonCenter - (Vector2)this.transform.position;
        aiDir = aiDir.normalized;
        clock = 0;
        responseTime = 0.5f;
        set_enemy_ai_direction();
        return true;
    }

    /// <summary>
    /// Unsigned angle from Vector2.Angle, made negative when the cross product's z is positive,
    /// that is, when "to" lies counter-clockwise from "from".
    /// </summary>
    private float VectorAngle(Vector2 from, Vector2 to) {
        var angle = Vector2.Angle(from, to);
        var normal = Vector3.Cross(from, to);
        return (normal.z > 0) ? -angle : angle;
    }

    void OnTriggerEnter(Collider other)
    {
        // Any other mode ignores triggers entirely.
        if (FightManager.mode == GameConfig.limitMode || FightManager.mode == GameConfig.classicMode)
        {
            commonAI(other);
        }
        else if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            royaleAI(other);
        }    
    }

    private void royaleAI(Collider other)
    {
        // Rock hits bypass the throttle, so a wall always reverses the snake, and hold that course
        // for 1 s.
        if (other.gameObject.tag == "rock")
        {
            aiDir = -aiDir;
            clock = 0;
            responseTime = 1f;
            set_enemy_ai_direction();
            return;
        }

        // Example: after reversing from a Player, responseTime is 0.4, so non-rock triggers in the
        // next 0.4 s are ignored. The reset to 0.05 and clock = 0 also happen for the branches
        // that return early.
        if (clock < responseTime) return;
        responseTime = 0.05f;
        clock = 0;
        if (other.gameObject.tag == "detect")
        {
            aiDir = -aiDir;
            responseTime = 0.4f;
        }
        else if (other.gameObject.tag == "Player")
        {
            aiDir = -aiDir;
            responseTime = 0.4f;
        }
        else if (other.gameObject.tag == "enemy")
        {
            // self
            if (other.gameObject == this.transform.Find("head").gameObject)
            {
                // The snake's own head collider carries the "enemy" tag and is ignored here.
                return;
            }

            responseTime = 0.4f;
            aiDir = -aiDir;
        }
        else if (other.gameObject.tag == "body")
        {
            // The snake steers toward a dead body with only a 0.02 s hold. A second dead-body hit
            // within 0.25 s calls set_enemy_run_end_time.
            if (other.gameObject.GetComponent<body>().isDie)
            {
                aiDir = new Vector2(other.gameObject.transform.position.x - this.transform.position.x, other.gameObject.transform.position.y - this.transform.position.y);
                aiDir = aiDir.normalized;
                responseTime = 0.02f;

                if ((Time.time - lastCollideDieBodyTime) <= 0.25f)
                {
                    set_enemy_run_end_time();
                }
                lastCollideDieBodyTime = Time.time;
            }
            else
            {
                // check go base self body's dir
                if (other.gameObject.GetComponent<body>().headObj == this.transform.gameObject)
                {
                    // This snake's own live body segments are ignored; other snakes' bodies
                    // reverse it for 0.8 s.
                    return;
                }
                aiDir = -aiDir;
                fDebugLastCollideBodyTime = Time.time;
                responseTime = 0.8f;
            }
        }
        else if (other.gameObject.tag == "food" ||
            other.gameObject.tag == "telescope" || other.gameObject.tag == "bat" || other.gameObject.tag == "fire" || other.gameObject.tag == "bomb")
        {
            // Food and royale pickups pull the snake straight toward them.
            aiDir = new Vector2(other.gameObject.transform.position.x - this.transform.position.x, other.gameObject.transform.position.y - this.transform.position.y);
            aiDir = aiDir.normalized;
            responseTime = 0.05f;
        }

        // Tags no branch matches still reapply the current direction after the throttle reset.
        set_enemy_ai_direction();
    }

    private void commonAI(Collider other)
    {
        if (other.gameObject.tag == "rock")
        {
            // Named walls send the snake straight away from that side, for example RockRight gives
            // (-1, 0); any other rock reverses the direction.
            if (other.name == "RockRight")
            {
                aiDir = new Vector2(-1, 0);
            }
            else if (other.name == "RockLeft")
            {
                aiDir = new Vector2(1, 0);
            }
            else if (other.name == "RockUp")
            {
                aiDir = new Vector2(0, -1);
            }
            else if (other.name == "RockDown")
            {
                aiDir = new Vector2(0, 1);
            }
            else
            {
                aiDir = -aiDir;
            }
            clock = 0;
            responseTime = 1f;
            set_enemy_ai_direction();
            return;
        }

        // Same throttle as in royaleAI; only rock hits bypass it.
        if (clock < responseTime) return;
        responseTime = 0.05f;
        clock = 0;
        if (other.gameObject.tag == "detect")
        {
            aiDir = -aiDir;
            responseTime = 0.4f;
        }
        else if (other.gameObject.tag == "Player")
        {
            aiDir = -aiDir;
            responseTime = 0.4f;
        }
        else if (other.gameObject.tag == "enemy")
        {
            // self
            if (other.gameObject == this.transform.Find("head").gameObject)
            {
                return;
            }

            responseTime = 0.4f;
            aiDir = -aiDir;
        }
        else if (other.gameObject.tag == "body")
        {
            if (other.gameObject.GetComponent<body>().isDie)
            {
                aiDir = new Vector2(other.gameObject.transform.position.x - this.transform.position.x, other.gameObject.transform.position.y - this.transform.position.y);
                aiDir = aiDir.normalized;
                responseTime = 0.02f;

                if ((Time.time - lastCollideDieBodyTime) <= 0.25f)
                {
                    set_enemy_run_end_time();
                }
                lastCollideDieBodyTime = Time.time;
            }
            else
            {
                // check go base self body's dir
                if (other.gameObject.GetComponent<body>().headObj == this.transform.gameObject)
                {
                    return;
                }
                aiDir = -aiDir;
                fDebugLastCollideBodyTime = Time.time;

                responseTime = 0.8f;
            }
        }
        else if (other.gameObject.tag == "food")
        {
            // In these modes only food attracts the snake.
            aiDir = new Vector2(other.gameObject.transform.position.x - this.transform.position.x, other.gameObject.transform.position.y - this.transform.position.y);
            aiDir = aiDir.normalized;
            responseTime = 0.05f;
        }

        set_enemy_ai_direction();
    }

    public void set_enemy_ai_direction()
    {
        // Needs a "head" child with an InputMgr.
        this.transform.Find("head").GetComponent<InputMgr>().setDirection(aiDir);
    }

    public void set_enemy_run_end_time()
    {
        // Hands InputMgr a time 0.3 s from now.
        this.transform.Find("head").GetComponent<InputMgr>().setAIEnemyRunEndTime(Time.time + 0.3f);
    }

}
