/*
 * Runs a timed bomb item: useItem places it a fixed distance ahead along the given direction and
 * turns on the armed visuals. FixedUpdate waits one second, then hits every snake near the target
 * point except the thrower and spawns the explosion effect. bExplode makes the detonation happen
 * once, even though the object lives another 0.1 seconds.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    /// <summary>
    /// Read once from GameConfig.speed when the type initialises, and used both as the throw
    /// distance and as the blast radius.
    /// </summary>
    private static float fExplodeDistance = GameConfig.speed;


    private bool bUsed = false;
    private bool bExplode = false;
    private float fUsedTime = 0;
    private Vector2 vTargetPos = new Vector2(0, 0);
    public GameObject stopSprite;
    public GameObject usedPS;
    public GameObject usedSprite;
    public GameObject usedCircle;
    public GameObject bigExplodePS;
    public bool bFromPlayer = false;
    public string cFromName = string.Empty;


    void Awake()
    {
        stopSprite.SetActive(true);
        usedCircle.SetActive(false);
        usedPS.SetActive(false);
        usedSprite.SetActive(false);
    }

    void FixedUpdate()
    {
        if (!bUsed || bExplode)
        {
            return;
        }

        if (Time.time >= fUsedTime + 1.0f)
        {
            bExplode = true;
            checkExplodePlayer();
            explode();
        }
    }

    public void explode()
    {
        GameObject psObj = GameObject.Instantiate(bigExplodePS, this.transform.position,Quaternion.identity);
        psObj.SetActive(true);
        Destroy(this.gameObject, 0.1f);
    }

    private void checkExplodePlayer()
    {
        if (FightManager._instance == null)
        {
            return;
        }

        // Iterates a copy, so handlers that change FightManager's snake list cannot break the
        // loop.
        System.Collections.Generic.List<GameObject> snakeList = new System.Collections.Generic.List<GameObject>(FightManager._instance.allSortSnakeList);

        foreach (GameObject player in snakeList)
        {

            if (player == null)
            {
                continue;
            }

            if (this.transform.GetComponent<UsedItem>() != null)
            {
                // Skips the snake that threw the bomb.
                if (player == this.transform.GetComponent<UsedItem>().getFromHeadAll())
                {
                    continue;
                }
            }

            if (Vector2.Distance(player.transform.position, vTargetPos) < fExplodeDistance)
            {
                if (player != null)
                {
                       player.transform.Find("head").GetComponent<EventMgr>().bombExplode(player, this.gameObject);
                }
            }
        }

      
    }

    public void useItem(Vector2 curPos, Vector2 curDir)
    {
        bUsed = true;
        fUsedTime = Time.time;

        // curDir is not normalised here, so its length scales the throw distance.
        vTargetPos = new Vector2(
            curPos.x + curDir.x * Bomb.fExplodeDistance, 
            curPos.y + curDir.y * Bomb.fExplodeDistance
            );
        this.gameObject.transform.position = vTargetPos;
        this.gameObject.SetActive(true);

        stopSprite.SetActive(false);
        usedCircle.SetActive(true);
        usedPS.SetActive(true);
        usedSprite.SetActive(true);
    }
}
