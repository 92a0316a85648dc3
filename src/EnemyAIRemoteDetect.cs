/*
 * Forwards trigger hits of a detector object to the RoyaleEnemyAI on its parent as queued events:
 * items (telescope, bat, fire, bomb) as RD_Item, players as RD_Player, other enemies as RD_Enemy.
 */
using UnityEngine;

public class EnemyAIRemoteDetect : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // null data
        if(transform == null || transform.parent == null)
        {
            return;
        }
        // With no parent, no RoyaleEnemyAI on it, or any other tag, the hit is dropped.
        RoyaleEnemyAI aiObj = transform.parent.gameObject.GetComponent<RoyaleEnemyAI>();
        if(aiObj == null)
        {
            return;
        }

        if ((other.gameObject.tag == "telescope") || (other.gameObject.tag == "bat") || 
            (other.gameObject.tag == "fire") || (other.gameObject.tag == "bomb"))
        {
            aiObj.addAIEvent(RoyaleEnemyAI.AIEventType.RD_Item, other.gameObject);
        }
        else if(other.gameObject.tag == "Player")
        {
            aiObj.addAIEvent(RoyaleEnemyAI.AIEventType.RD_Player, other.gameObject);
        }
        else if(other.gameObject.tag == "enemy")
        {
            aiObj.addAIEvent(RoyaleEnemyAI.AIEventType.RD_Enemy, other.gameObject);
        }
    }
}
