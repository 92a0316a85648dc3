/*
 * Spawns and recycles the color mode's obstacle groups as children of this object while the game
 * is playing. Update keeps fewer than four children alive, placing each new random prefab 6 units
 * above the last, adding a colored line on every third spawn and destroying the lowest child once
 * it leaves the camera. The spawn counter count sets both height and difficulty tier, and
 * destoryAllObstacle resets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorGenerator : MonoBehaviour
{
    /// <summary>
    /// HeadSnake's position and sprite color are read here; Line is the prefab cloned for the
    /// colored lines.
    /// </summary>
    public GameObject HeadSnake, Line;

    public List<GameObject> arrEasyPrefab;
    public List<GameObject> arrMidPrefab;
    public List<GameObject> arrHardPrefab;
    private int count;

    public static ColorGenerator _instance;

    private void Awake()
    {
        _instance = this;
    }

    public void destroyReliveObstacle()
    {
        List<Transform> delList = new List<Transform>();
        foreach (Transform trans in this.transform)
        {
            // Only children no higher than one spawn spacing above the head are removed, which
            // clears the way ahead after a relive.
            if (trans.position.y <= HeadSnake.transform.position.y + 6)
            {
                delList.Add(trans);
            }
        }

        for (int i = 0; i < delList.Count; i ++)
        {
            GameObject.Destroy(delList[i].gameObject);
        }
    }

    List<GameObject> getObstacleGroupList()
    {
        List<GameObject> groupList = new List<GameObject>();
        // The tier depends on skill and the spawn count before Update raises it; for example,
        // skill 0.5 with count 4 pools easy and mid prefabs, while count 6 gets nothing here and
        // falls through to the full pool.
        float skillLevel = NewbeeControl._instance.getPlayerSkillLevel(GameConfig.pveColorMode);
        if (skillLevel <= 0.25)
        {
            if (count <= 2)
            {
                groupList = arrEasyPrefab;
            }
            else if (count <= 9)
            {
               groupList = arrMidPrefab;
            }
        }
        else if (skillLevel <= 0.6)
        {
            if (count <= 5)
            {
                foreach (GameObject go in arrEasyPrefab)
                {
                    groupList.Add(go);
                }
                foreach (GameObject go in arrMidPrefab)
                {
                    groupList.Add(go);
                }
            }
        }
        else if (skillLevel <= 1f)
        {
            if (count <= 3)
            {
                foreach (GameObject go in arrEasyPrefab)
                {
                    groupList.Add(go);
                }
                foreach (GameObject go in arrMidPrefab)
                {
                    groupList.Add(go);
                }
            }
        }

        
        // Any case that picked nothing, including skill above 1, draws from every easy, mid and
        // hard prefab.
        if (groupList.Count <= 0)
        {
            foreach (GameObject go in arrEasyPrefab)
            {
                groupList.Add(go);
            }
            foreach (GameObject go in arrMidPrefab)
            {
                groupList.Add(go);
            }
            foreach (GameObject go in arrHardPrefab)
            {
                groupList.Add(go);
            }
        }

        return groupList;
    }
    // Update is called once per frame
    void Update()
    {
        List<GameObject> groupList = this.getObstacleGroupList();
        if (ColorMainGameManager.gameStatus == GameStatus.PLAYING)
        {
            if (this.transform.childCount < 4)
            {
                // count rises before use, so the first group sits at y 6 and the second at y 12.
                count++;
                GameObject o = (GameObject)Instantiate(groupList[Random.Range(0, groupList.Count)], new Vector3(0, count * 6), Quaternion.identity, this.transform);
                o.SetActive(true);

                // Lines come at count 1, 4, 7 and so on, 3 units above that group; the loop
                // redraws until the color differs from the head's.
                if (count % 3 == 1)
                {
                    GameObject l = (GameObject)Instantiate(Line, new Vector3(0, count * 6 + 3), Quaternion.identity, this.transform);
                    do
                    {
                        l.GetComponent<SpriteRenderer>().color = Snake.ColorOfSnake[Random.Range(0, Snake.ColorOfSnake.Length)];
                    }
                    while (l.GetComponent<SpriteRenderer>().color == HeadSnake.GetComponent<SpriteRenderer>().color);
                    l.SetActive(true);
                }
            }
            // Children keep spawn order, so child 0 is the lowest; it is destroyed once 6 units
            // below the camera's bottom edge, at most one per frame.
            if (this.transform.GetChild(0).position.y < Camera.main.transform.position.y - Camera.main.orthographicSize - 6)
            {
                Destroy(this.transform.GetChild(0).gameObject);
            }
        }
    }

    public void destoryAllObstacle()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child is removed.
        count = 0;
        for (int i = 0; i < this.transform.childCount; i ++)
        {
            Destroy(this.transform.GetChild(i).gameObject);
        }
    }
}
