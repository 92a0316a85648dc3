/*
 * Controls a bat item that, once used, homes on a snake head for a limited time and then explodes.
 * useItem arms it only if canUseItem finds a head from FightManager's list within attack range,
 * leaving out the user's own head; FixedUpdate then accelerates it toward that head, turns it to
 * face its heading, and redraws a two-point line to the target until iRunTime seconds pass, when
 * it removes the line and calls explode. It can also show or hide a range circle under a given
 * head.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
    /// <summary>
    /// Attack range equals GameConfig.speed and top speed is 1.75 times that; both are read once
    /// when the class is initialised.
    /// </summary>
    private static float fAttackDistance = GameConfig.speed;
    private static float fAttackSpeed = 1.75f * GameConfig.speed;
    public static int iRunTime = 5;
    private float fCurAttackSpeed;

    private bool bUsed;
    public string cFromName = string.Empty;
    private float fUsedTime;
    private Vector2 vLastDir = new Vector2(1, 0);

    // 追踪的头
    private GameObject oTargetHeadAll;

    // 停止状态
    public GameObject stopSprite;

    // 行进状态特效脚印
    public GameObject movePS;

    // 行进状态贴图
    public GameObject moveSprite;

    // 爆炸的贴图
    public GameObject littleExplodePS;

    // 检查蝙蝠攻击距离的中心圆
    public GameObject checkBatAttackCircle;

    // 连线
    private LineRenderer line;
    public bool bFromPlayer;

    private void Awake()
    {
        stopSprite.SetActive(true);
        movePS.SetActive(false);
        moveSprite.SetActive(false);
        line = null;
    }

    private void FixedUpdate()
    {
        if (!bUsed)
        {
            return;
        }

        // After iRunTime seconds (5 by default) from useItem, bUsed is cleared first so later
        // steps return early while the object waits for its delayed destroy.
        if (Time.time >= fUsedTime + iRunTime)
        {
            bUsed = false;
            removeLine();
            explode();
            return;
        }

        var directon = new Vector2(1, 0);
        if (oTargetHeadAll == null)
        {
            // With no target, or one that has been destroyed, the bat keeps flying along its last
            // heading, which starts as +x.
            directon = vLastDir;
        }
        else
        {
            directon = new Vector2(oTargetHeadAll.transform.position.x - transform.position.x,
                oTargetHeadAll.transform.position.y - transform.position.y);
            directon = directon.normalized;
            vLastDir = directon;
        }


        if (fCurAttackSpeed < fAttackSpeed)
        {
            // Speed grows by fAttackSpeed per second, so it reaches the cap after about one
            // second; because the check comes before the add, the last step can overshoot the cap
            // by one increment.
            fCurAttackSpeed = fCurAttackSpeed + fAttackSpeed * Time.fixedDeltaTime;
        }

        gameObject.transform.position = new Vector2(transform.position.x + directon.x * fCurAttackSpeed * Time.fixedDeltaTime,
            transform.position.y + directon.y * fCurAttackSpeed * Time.fixedDeltaTime);

        transform.up = directon;

        updateLine();
    }

    public GameObject getTargetHeadAll()
    {
        return oTargetHeadAll;
    }

    public void explode()
    {
        var PS = Instantiate(littleExplodePS, transform.position, Quaternion.identity);
        PS.SetActive(true);
        // Shortly after the explosion effect appears, the bat is destroyed, and the line's
        // material with it.
        if (line != null)
        {
            Destroy(line.material);
        }
        Destroy(gameObject, 0.1f);
    }

    private GameObject findNearPlayer(Vector2 curPos, GameObject oExcludeHeadAll = null)
    {
        if (FightManager._instance == null)
        {
            return null;
        }

        // When no exclusion is passed, the head recorded on this object's UsedItem is excluded, so
        // the bat does not pick its own user.
        if (oExcludeHeadAll == null && transform.GetComponent<UsedItem>() != null)
        {
            oExcludeHeadAll = transform.GetComponent<UsedItem>().getFromHeadAll();
        }

        foreach (var allHeadObj in FightManager._instance.allSortSnakeList)
        {
            if (allHeadObj == oExcludeHeadAll)
            {
                continue;
            }

            // Returns the first head in list order that is within range, not necessarily the
            // nearest one.
            if (Vector2.Distance(allHeadObj.transform.position, curPos) < fAttackDistance)
            {
                if (allHeadObj != null)
                {
                    return allHeadObj;
                }
            }
        }

        return null;
    }

    public void useItem(Vector2 curPos)
    {
        if (!canUseItem(curPos))
        {
            return;
        }

        bUsed = true;
        fUsedTime = Time.time;

        oTargetHeadAll = findNearPlayer(curPos);

        gameObject.transform.position = curPos;
        gameObject.SetActive(true);

        stopSprite.SetActive(false);
        moveSprite.SetActive(true);
        movePS.SetActive(true);

        createLine();
    }

    public bool canUseItem(Vector2 curPos, GameObject oExcludeHeadAll = null)
    {
        if (findNearPlayer(curPos, oExcludeHeadAll) != null)
        {
            return true;
        }

        return false;
    }

    public void addCheckBatAttackCircle(GameObject oHeadAll)
    {
        if (checkBatAttackCircle == null)
        {
            return;
        }

        GameObject newObj;
        // The circle is created once per head, found by name afterwards, and reused by toggling it
        // active.
        if (oHeadAll.transform.Find("checkBatAttackCircle") == null)
        {
            newObj = Instantiate(checkBatAttackCircle, oHeadAll.transform.position, Quaternion.identity);
            newObj.name = "checkBatAttackCircle";
            newObj.transform.SetParent(oHeadAll.transform);
            newObj.transform.localScale = new Vector3(1.17f, 1.17f, 1.17f);
        }
        else
        {
            newObj = oHeadAll.transform.Find("checkBatAttackCircle").gameObject;
        }

        newObj.SetActive(true);
    }

    public void delCheckBatAttackCircle(GameObject oHeadAll)
    {
        if (oHeadAll != null)
        {
            if (oHeadAll.transform.Find("checkBatAttackCircle") != null)
            {
                var CircleObj = oHeadAll.transform.Find("checkBatAttackCircle").gameObject;
                CircleObj.SetActive(false);
            }
        }
    }

    //绘制连线
    public void createLine()
    {
        line = gameObject.AddComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Particles/Additive"));
        line.SetVertexCount(2);
        line.SetColors(Color.yellow, Color.red);
        line.SetWidth(0.02f, 0.02f);
    }

    public void removeLine()
    {
        if (line == null || gameObject.GetComponent<LineRenderer>() == null)
        {
            return;
        }

        Destroy(gameObject.GetComponent<LineRenderer>());
    }

    public void updateLine()
    {
        if (line == null || oTargetHeadAll == null)
        {
            return;
        }

        line.SetPosition(0, transform.position);
        // The end point sits one unit lower on z than the target head itself.
        line.SetPosition(1, oTargetHeadAll.transform.position + new Vector3(0, 0, -1));
    }
}
