/*
 * Turns trigger contacts on a detection collider into events for the RoyaleEnemyAI on its parent
 * object. OnTriggerEnter sorts the entering object by tag into players, enemies, used items (a bat
 * homing on this parent, a bomb or fire), dead or living body segments, and pickup items, then
 * calls addAIEvent with the matching event type and the object. Contacts are ignored when the
 * parent has no AI or the tag matches none of these.
 */
using UnityEngine;

public class BigCircleDetect : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // The component must sit on a child of the AI object, since both the AI lookup and the
        // self-checks below use the parent.
        var curAI = transform.parent.gameObject.GetComponent<RoyaleEnemyAI>();
        if (curAI == null)
        {
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_Player, other.gameObject);
        }
        else
        {
            if (other.gameObject.tag == "enemy")
            {
                curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_Enemy, other.gameObject);
            }
            else
            {
                if (other.gameObject.tag == "usedItem")
                {
                    var bat = other.gameObject.GetComponent<Bat>();
                    // A bat counts only when its target is this parent, so bats chasing other
                    // heads raise no event.
                    if (bat != null && bat.getTargetHeadAll() == transform.parent.gameObject)
                    {
                        curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_BatCome, other.gameObject);
                    }

                    // The three component checks are independent, so one used item holding several
                    // of these components raises each matching event.
                    var bomb = other.gameObject.GetComponent<Bomb>();
                    if (bomb != null)
                    {
                        curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_Bomb, other.gameObject);
                    }

                    var fire = other.gameObject.GetComponent<Fire>();
                    if (fire != null)
                    {
                        curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_Fire, other.gameObject);
                    }
                }
                else
                {
                    if (other.gameObject.tag == "body")
                    {
                        if (other.gameObject.GetComponent<body>().isDie)
                        {
                            curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_DieBody, other.gameObject);
                        }
                        else
                        {
                            // Living segments whose head is this parent belong to this snake's own
                            // body and are skipped.
                            if (other.gameObject.GetComponent<body>().headObj == transform.parent.gameObject)
                            {
                                return;
                            }

                            curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_LiveBody, other.gameObject);
                        }
                    }
                    else
                    {
                        if (other.gameObject.tag == "telescope" || other.gameObject.tag == "bat" || other.gameObject.tag == "fire" ||
                            other.gameObject.tag == "bomb")
                        {
                            curAI.addAIEvent(RoyaleEnemyAI.AIEventType.BD_Item, other.gameObject);
                        }
                    }
                }
            }
        }
    }
}
