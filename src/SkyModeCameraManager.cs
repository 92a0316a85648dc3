/*
 * Moves the sky-mode camera after the snake head, keeping it above and behind the head by offsets
 * scaled by fCameraRate and tracking two thirds of the head's sideways position. setSnakeHead has
 * to be called first: it places the camera at once, and FixedUpdate does nothing until then or
 * while SkyModeGameManager.bPause is set. After gameOver, the camera drifts toward a point closer
 * to the head for fDelayTime seconds and then stays put.
 */
using UnityEngine;

public class SkyModeCameraManager : MonoBehaviour
{
    public static SkyModeCameraManager _instance;
    private GameObject snakeHead;

    static float fCameraRate = 1.0f;
    private static float fDelayTime = 0.5f;
    static float camX = 3.5f, camZ = -3f;
    private float fGameOverCameraTime;
    private Vector3 targetPos;
    void Awake()
    {
        _instance = this;
    }
    public void setSnakeHead(GameObject head)
    {
        snakeHead = head;
        // camX serves as the height offset and camZ as the distance behind the head.
        transform.position = new Vector3(0, camX * fCameraRate + snakeHead.transform.position.y, camZ * fCameraRate + (snakeHead.transform.position.z));
    }
    #region PCSwipe
    float lastXmouse = 1000;
    float widthScreen = 6;
    #endregion
    // Use this for initialization
    void Start()
    {
    }
    public void gameOver()
    {
        fGameOverCameraTime = Time.time + fDelayTime;
        // The target is two thirds of the way from the camera to the head: a camera at (0, 3.5,
        // -3) with the head at the origin gives (0, 1.17, -1).
        targetPos = (snakeHead.transform.position - transform.position) * 2 / 3 + transform.position;
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        if (snakeHead == null)
            return;
        if (SkyModeGameManager.bPause)
            return;
        if(SkyModeGameManager.gameStatus == GameStatus.GAMEOVER)
        {
            if (Time.time <= fGameOverCameraTime)
            {
                // With a 0.02 s fixed step, each step covers a fraction of 0.04 of the remaining
                // distance.
                transform.position = Vector3.Slerp(transform.position,
                                        targetPos,
                                        Time.fixedDeltaTime / fDelayTime);

            }
            return;
        }
        Vector3 followPos = new Vector3(snakeHead.transform.position.x*2/3, camX * fCameraRate + snakeHead.transform.position.y, camZ * fCameraRate + (snakeHead.transform.position.z));
        // The follow rate grows with the snake's current speed, so the camera keeps up as the
        // snake speeds up.
        transform.position = Vector3.Slerp(transform.position,
                                                        followPos,
                                                        Time.fixedDeltaTime * SkyModeSnakeMove.fCurSpeed);

    }
}
