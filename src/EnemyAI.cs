/*
 * Moves one enemy. Each frame it either plays out a timed retreat or, when no retreat is running,
 * builds a downward-biased move vector and fires. The retreat glides back toward a saved position
 * and, while climbing, toward a computed point on a circle. set_enemy_ai_direction and
 * set_enemy_run_end_time, both also callable from Lua, set up the state Update reads: direction
 * feeds Dir, while oldPosition, targetPosition and fEnemy_runEndTime drive the retreat. Every
 * position is measured against EnemySpawn._instance's enemyAIdefaultPosition and RADIUS, so that
 * singleton must be set before either setter runs.
 */
using UnityEngine;

public partial class EnemyAI : MonoBehaviour
{
    public float responseTime;
    public float fDebugLastCollideBodyTime;
    private Vector3 oldPosition;
    private Vector3 targetPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Seeds the retreat anchor with the starting position, so Update has a point to move back
        // to even if runAway is set before set_enemy_run_end_time overwrites it.
        oldPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (runAway)
        {
            // fEnemy_runEndTime is in real time, so the 6-second window set by
            // set_enemy_run_end_time does not stretch or shrink with Time.timeScale.
            if (Time.realtimeSinceStartup < fEnemy_runEndTime)
            {
                // Caps movement at 8 units per scaled second. A climbing enemy takes two such
                // steps per frame, first toward oldPosition and then toward targetPosition.
                float maxDelta = Time.deltaTime * 8;
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, oldPosition, maxDelta);
                if (IsClimb) {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, maxDelta);
                }
            }
            else
            {
                // When the window closes, the whole retreat state is undone at once: flags
                // cleared, CharacterController and visibility restored, and the rotation saved in
                // oldrotation put back.
                IsClimb = false;
                runAway = false;
                gameObject.GetComponent<CharacterController>().enabled = true;
                gameObject.GetComponent<EnemyActor>().setVisible(true);
                gameObject.transform.rotation = oldrotation;
            }
            // Returning here keeps normal movement and firing from running during a retreat and on
            // the frame it ends.
            return;
        }
        skip_cnt = upddate_skip_cnt;
        // skip_cnt is reset above this check, so the counter restarts even on frames where the
        // enemy is blocked from acting.
        if (bCanMove == false || enableAction == false)
        {
            return;
        }
        EnemyActor myself = gameObject.GetComponent<EnemyActor>();
        // With bodyAction set, the enemy acts only from the idle state; with it clear, any state
        // passes.
        if (myself.actor_state() != ENUM_ActorState.animation_state_idle && bodyAction)
        {
            return;
        }

        float gravity = 4.0f;
        // direction keeps the ground plane as (x, y), so its y becomes world z here, with a
        // constant pull of -4 on world y.
        Dir = new Vector3(direction.x, -gravity, direction.y);
        fire();
    }
    /// <summary>
    /// Aims at the spawn centre. The x and z gaps from the current position each pass through
    /// SetPositiveNegative, are cast to int, packed into direction.x and direction.y, and then
    /// tripled. Update later reads these as world x and z. The method also sets targetPosition to
    /// the centre.
    /// </summary>
    public void set_enemy_ai_direction()
    {
        targetPosition = EnemySpawn._instance.enemyAIdefaultPosition;
        curPosititon = gameObject.transform.position;
        float num = targetPosition.x - curPosititon.x, tnum = targetPosition.z - curPosititon.z;
        direction = new Vector3((int)GlobalFunc_Math._instance.SetPositiveNegative(num), (int)GlobalFunc_Math._instance.SetPositiveNegative(tnum), 0f);
        direction *= 3;
    }

    public void set_enemy_run_end_time()
    {
        // Opens a 6-second real-time retreat window and records the current position as the point
        // Update steers back to.
        fEnemy_runEndTime = Time.realtimeSinceStartup + 6;
        fEnemy_circleTime = 5;
        oldPosition = gameObject.transform.position;
        // temposition.y is never assigned, so the targetPosition produced here always has y = 0.
        Vector3 temposition = new Vector3(0, 0, 0);
        // Picks x up to RADIUS to one side of the centre, then sets z on the far half of the
        // circle of that radius.
        if (UnityEngine.Random.value > 0.5)
        {
            temposition.x = EnemySpawn._instance.enemyAIdefaultPosition.x + UnityEngine.Random.value * EnemySpawn._instance.RADIUS;
            temposition.z = EnemySpawn._instance.enemyAIdefaultPosition.z + Mathf.Sqrt(
               Mathf.Pow(EnemySpawn._instance.RADIUS, 2) - Mathf.Pow(temposition.x - EnemySpawn._instance.enemyAIdefaultPosition.x, 2));
        }
        else
        {
            temposition.x = EnemySpawn._instance.enemyAIdefaultPosition.x - UnityEngine.Random.value * EnemySpawn._instance.RADIUS;
            temposition.z = EnemySpawn._instance.enemyAIdefaultPosition.z + Mathf.Sqrt(
               Mathf.Pow(EnemySpawn._instance.RADIUS, 2) - Mathf.Pow(temposition.x - EnemySpawn._instance.enemyAIdefaultPosition.x, 2));
        }
        // One of four sides is then chosen, and its axis is pinned to the circle's edge,
        // overwriting the value picked above.
        int ra = UnityEngine.Random.Range(0, 4);
        if (ra == 0)
            temposition.x = EnemySpawn._instance.enemyAIdefaultPosition.x + EnemySpawn._instance.RADIUS;
        else if (ra == 1)
            temposition.x = EnemySpawn._instance.enemyAIdefaultPosition.x - EnemySpawn._instance.RADIUS;
        else if (ra == 2)
            temposition.z = EnemySpawn._instance.enemyAIdefaultPosition.z - EnemySpawn._instance.RADIUS;
        else
            temposition.z = EnemySpawn._instance.enemyAIdefaultPosition.z + EnemySpawn._instance.RADIUS;
        float y;
        try
        {
            // z is recomputed from the circle equation. Example: centre (0,0,0) and RADIUS 10,
            // with random 0.6 in the first branch, gives x 6 and z 8. ra 2 then sets z to -10.
            // Since x > 0, y = sqrt(100 - 100) = 0, and z ends at 0, giving (6, 0, 0).
            if (temposition.x <= 0)
                y = -Mathf.Sqrt(Mathf.Pow(EnemySpawn._instance.RADIUS, 2) -
                Mathf.Pow((temposition.x - EnemySpawn._instance.enemyAIdefaultPosition.x), 2));
            else
                y = Mathf.Sqrt(Mathf.Pow(EnemySpawn._instance.RADIUS, 2) -
                Mathf.Pow((temposition.z - EnemySpawn._instance.enemyAIdefaultPosition.z), 2));
        }
        catch (System.Exception ex)
        {
            y = 10f;
        }
        temposition.z = EnemySpawn._instance.enemyAIdefaultPosition.z + y;
        // yield_test is the slope toward target_test, taken as dz/dx or dx/dz by the same x test,
        // and sets the ratio of the random steps below.
        if (temposition.x <= 0)
            yield_test = (target_test.z - temposition.z) / (target_test.x - temposition.x);
        else
            yield_test = (target_test.x - temposition.x) / (target_test.z - temposition.z);
        Debug.LogFormat("find a temposition:{0}, target:{1}, center:{2}, center_radius:{3}", temposition, target_test, EnemySpawn._instance.enemyAIdefaultPosition, EnemySpawn._instance.RADIUS);
        // Walks in up to 100 random steps of at most 5 units along that slope and stops at the
        // first point at or beyond RADIUS from the centre. If no step gets that far, the last
        // point is used anyway.
        for (int i = 0; i < 100; ++i)
        {
            float delx = 0, dely = 0;
            if (UnityEngine.Random.value > 0.5)
            {
                delx = -UnityEngine.Random.value * 5;
                dely = delx * yield_test;

            }
            else
            {
                dely = UnityEngine.Random.value * 5;
                delx = dely * yield_test;
            }
            temposition.x += delx; temposition.z += dely;
            if ((EnemySpawn._instance.enemyAIdefaultPosition - temposition).magnitude >= EnemySpawn._instance.RADIUS)
            {
                break;
            }
           
        }
        // Update moves toward this point only while IsClimb is set.
        targetPosition = temposition;

    }

}
