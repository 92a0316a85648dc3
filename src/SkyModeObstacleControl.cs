/*
 * Moves one obstacle according to its ObstacleStatus once beginMove is called. Left and Right
 * slide one unit and stop, and Up rises half a unit and stops. LoopLeftRight and LoopRightLeft
 * swing back and forth around the start x, and LoopAllLine bounces between the outermost cell
 * centres. The generator sets the status when placing the obstacle and calls clearStatus before
 * pooling it.
 */
using UnityEngine;

public class SkyModeObstacleControl : MonoBehaviour {
    private ObstacleStatus obsStatus = ObstacleStatus.Default;
    private static float fSpeed = 2f;   // 左右，上下移动速度
    private Vector3 originPos;
    private bool bMove;
    /// <summary>
    /// A zero direction means the obstacle has not started since it was last cleared. After a
    /// one-shot slide stops, vDir keeps its value, so beginMove cannot start the slide a second
    /// time.
    /// </summary>
    private Vector3 vDir = new Vector3(0f, 0f, 0f);

    public void setStatus(ObstacleStatus value) {
        obsStatus = value;
    }

    public ObstacleStatus getStatus() {
        return obsStatus;
    }

    public void clearStatus() {
        setStatus(ObstacleStatus.Default);
        bMove = false;
        vDir = new Vector3(0f, 0f, 0f);
    }
    
    public void beginMove() {
        if (bMove == true) {
            return;
        }

        if (vDir != new Vector3(0f, 0f, 0f)) {
            return;
        }

        bMove = true;
        originPos = transform.position;

        if (obsStatus == ObstacleStatus.Left) {
            vDir = Vector3.left;
        } else if (obsStatus == ObstacleStatus.Right) {
            vDir = Vector3.right;
        } else if (obsStatus == ObstacleStatus.Up) {  
            vDir = Vector3.up;
        } else if (obsStatus == ObstacleStatus.LoopLeftRight) {
            vDir = Vector3.left;
        } else if (obsStatus == ObstacleStatus.LoopRightLeft) {
            vDir = Vector3.right;
        } else if (obsStatus == ObstacleStatus.LoopAllLine) {
            // With Default status, bMove becomes true but vDir stays zero. No FixedUpdate branch
            // matches Default, so the obstacle stays still.
            vDir = Vector3.left;
        }
    }

	void Start () {
	}
	
	void FixedUpdate () {
        if (bMove == false) {
            return;
        }

        if (obsStatus == ObstacleStatus.Left) {
            transform.position += vDir * fSpeed * Time.fixedDeltaTime;
            // Snapping to originPos + vDir removes any overshoot from the last step.
            if (transform.position.x <= originPos.x + vDir.x) {
                transform.position = originPos + vDir;
                bMove = false;
            }
        } else if (obsStatus == ObstacleStatus.Right) {
            transform.position += vDir * fSpeed * Time.fixedDeltaTime;
            if (transform.position.x >= originPos.x + vDir.x) {
                transform.position = originPos + vDir;
                bMove = false;
            }
        } else if (obsStatus == ObstacleStatus.Up) {
            transform.position += vDir/2 * fSpeed * Time.fixedDeltaTime;
            if (transform.position.y >= originPos.y + vDir.y/2) {
                transform.position = originPos + vDir/2;
                bMove = false;
            }
        } else if (obsStatus == ObstacleStatus.LoopAllLine) {       // 不同于左右摆动只会摆动同一位置，全局循环障碍需要记录斜率的变化不复位位置，每次判断后将最大，最小值Clamp到边框上以实现反弹
            transform.position += vDir * fSpeed * Time.fixedDeltaTime;
            
            // These are the centres of the outermost cells; with iXcnt 5 they are -2 and 2.
            float iLeftMost = (SkyModeGameConfig.iXcnt - 1) * (-1 / 2f);
            float iRightMost = (SkyModeGameConfig.iXcnt - 1) * (1 / 2f);

            if (vDir == Vector3.left) {
                if (transform.position.x <= iLeftMost) {
                    transform.position = new Vector3(iLeftMost, transform.position.y, transform.position.z);
                    vDir = -vDir;
                }
            } else if (vDir == Vector3.right) {
                if (transform.position.x >= iRightMost) {
                    transform.position = new Vector3(iRightMost, transform.position.y, transform.position.z);
                    vDir = -vDir;
                }
            }
        } else if (obsStatus == ObstacleStatus.LoopLeftRight || obsStatus == ObstacleStatus.LoopRightLeft) {
            transform.position += vDir * fSpeed * Time.fixedDeltaTime;      // 先增量 再判断，否则代表摆动到尽头的移动未完成
            if (vDir == Vector3.left) {
                // The target uses the current direction, so a swing starting at x 0 goes to -1,
                // then to +1, then back to -1, and so on.
                if (transform.position.x <= originPos.x + vDir.x) {
                    transform.position = originPos + vDir;
                    vDir = -vDir;
                }
            } else if (vDir == Vector3.right) {
                if (transform.position.x >= originPos.x + vDir.x) {
                    transform.position = originPos + vDir;
                    vDir = -vDir;
                }
            }
        }
    }
} // SkyModeObstacleControl
