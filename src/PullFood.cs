/**
 * 吃吸引到蛇身上的食物
 */
using UnityEngine;


/// <summary>
/// Hands food, or a dead body segment, to FoodSpawn.add_move_food with step 1 once it enters a
/// trigger tagged "pullfood". bRun blocks repeat hand-offs until stop_pull clears it.
/// </summary>
public class PullFood : MonoBehaviour
{

    Vector2 lastDirection = new Vector2(0, 0);
    GameObject targetObj;
    float Step = 1f;
    bool bRun;
    public int id;

    // Use this for initialization
    void Start()
    {
        bRun = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (bRun)
        {
            return;
        }

        if (transform.tag == "food")
        {
        }
        else if(transform.tag == "body")
        {
            // A body segment is pulled only after its body component reports isDie.
            if (!transform.GetComponent<body>().isDie)
            {
                return;
            }
        }

        if (other.gameObject.tag == "pullfood")
        {
            bRun = true;
            targetObj = other.gameObject;

            FoodSpawn.add_move_food(transform.gameObject, other.gameObject, Step);
        }
    }

    public void stop_pull()
    {
        bRun = false;
    }
}
