/*
 * Sits on a long-range trigger collider whose parent carries CommonEnemyAI and turns contacts into
 * far-range events: a player becomes RD_Player, a dead body RD_DieBody and a rock RD_Rock. Living
 * bodies and other tags are ignored, and so is every contact when no parent AI exists.
 */
using UnityEngine;

/**
 * 添加到某个远距离检测触发器碰撞器上
 * 
 */
public class CommonEnemyAIRemoteDetect : MonoBehaviour {

    public CommonEnemyAIRemoteDetect() {
    }

    void OnTriggerEnter(Collider other) {

        if (transform == null || transform.parent == null) {
            return;
        }

        CommonEnemyAI enemyAI = transform.parent.gameObject.GetComponent<CommonEnemyAI>();
        if (enemyAI == null) {
            return;
        }
        if (other.gameObject.tag == "Player") {
            enemyAI.addAIEvent(CommonEnemyAI.AIEventType.RD_Player, other.gameObject);
        } else if (other.gameObject.tag == "body") {
            if (other.gameObject.GetComponent<body>().isDie) {
                enemyAI.addAIEvent(CommonEnemyAI.AIEventType.RD_DieBody, other.gameObject);
            }
        } else if (other.gameObject.tag == "rock") {
            enemyAI.addAIEvent(CommonEnemyAI.AIEventType.RD_Rock, other.gameObject);
        }
    }
}
