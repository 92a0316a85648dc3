/*
 * Spawns food, relocates or destroys it, and pulls queued food toward a target object. Start
 * resets the shared static maps and schedules the initial food in twenty timed batches.
 * add_move_food queues a food under its PullFood id with a deadline and a target. FixedUpdate
 * lerps each queued food toward its target each physics step. A pull is dropped when the deadline
 * passes or either object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodSpawn : MonoBehaviour
{
    public static FoodSpawn _instance = null;
    public GameObject minFoodPrefab;
    public GameObject midFoodPrefab;
    public GameObject shuiguoFoodPrefab;
    public Sprite[] arrMidFood;
    public Sprite[] arrShuiGuoFood;
    public Sprite[] arrLingShiFood;
    List<GameObject> foodAlllist = new List<GameObject>();
    public static int iFoodId = 0;
    /// <summary>
    /// The pull maps share PullFood ids as keys; the remove methods clear end time, target and food
    /// but never mpFoodOriginScale, so a requeued food keeps its first recorded scale.
    /// </summary>
    public static Dictionary<int, float> mpFoodEndTime = new Dictionary<int, float>();
    public static Dictionary<int, GameObject> mpFoodTargetObj = new Dictionary<int, GameObject>();
    public static Dictionary<int, GameObject> mpFoodOriginObj = new Dictionary<int, GameObject>();
    public static Dictionary<int, Vector3> mpFoodOriginScale = new Dictionary<int, Vector3>();
    static int iDelayInitTurn = 20;
    int iOnceInitFoodNum = 0;

    public static float fDieBody2LingShiRate = 0.6f;

    public static float maxPullSpeed = 6 * GameConfig.runSpeed;

    private void Start()
    {
        _instance = this;
        foodAlllist = new List<GameObject>();
        mpFoodEndTime = new Dictionary<int, float>();
        mpFoodTargetObj = new Dictionary<int, GameObject>();
        mpFoodOriginObj = new Dictionary<int, GameObject>();
        mpFoodOriginScale = new Dictionary<int, Vector3>();

        int food_num = SceneMgr.get_normal_food_num();
        iFoodId++;
        // Integer division, e.g. 95 foods over 20 turns gives 4, and generate_init_food's
        // inclusive loop then makes 5 per batch, 100 in all.
        iOnceInitFoodNum = food_num / iDelayInitTurn;
        for (int i = 1; i <= iDelayInitTurn; i++)
        {
            // Batch i fires at 0.2 + 0.5*i seconds, so from 0.7 s up to 10.2 s.
            Invoke("generate_init_food", 0.2f + 0.5f * i);
        }
    }
    public Sprite get_random_lingshi_sprite() {
        if (arrLingShiFood == null)
            return null;
        // The int overload of Random.Range excludes its upper bound, so the index stays inside the
        // array.
        return arrLingShiFood[Random.Range(0, arrLingShiFood.Length)];
    }
    Vector2 get_random_pos() {
    // Keeps a 0.4-unit margin inside the arena bounds on each axis.
    return new Vector2(
     Random.Range(GameConfig.minX + 0.4f, GameConfig.maxX - 0.4f),
     Random.Range(GameConfig.minY + 0.4f, GameConfig.maxY - 0.4f));
    }

    //place food another place
    public void foodFindAnotherPos(GameObject food)
    {
        //食物超量，则直接销毁多余食物
        if (foodAlllist.Count >= SceneMgr.get_normal_food_num() && food != null && food.name.IndexOf("shuiGuoFood") < 0)
        {
            // Only when the list already holds at least the normal count; objects whose name
            // contains shuiGuoFood skip this and are always moved instead.
            destroyFood(food);
            return;
        }

        Vector2 v ;
        // Royale mode asks RoyaleSpawn for a spot that avoids stones; other modes pick a point in
        // the arena with a 0.4 margin.
        if (FightManager.mode == GameConfig.pveRoyaleMode)
            v = RoyaleSpawn._instance.getRandomTargetPosExcludeStone();
        else
         v = get_random_pos();
        food.transform.position = v;
    }
    public void destroyFood(GameObject food)
    {
        // Removed from the list before destroying so the count checked in foodFindAnotherPos stays
        // accurate.
        foodAlllist.Remove(food);
        Destroy(food);
    }
    public void create_food_pos(GameObject body , int bodySpriteIndex)
    {
        int index = 0;
        if (body == null) {
            return;
        }
        // Spawns at the body's position with a random mid-food sprite and adds it to the tracked
        // list.
        GameObject food = Instantiate(midFoodPrefab, body.transform.position, Quaternion.identity);
        index = Random.Range(0, arrMidFood.Length);
        food.GetComponent<SpriteRenderer>().sprite = arrMidFood[index];
        foodAlllist.Add(food);
    }
    //创建初始食物
    public void generate_init_food() {
        // Inclusive bound, so each batch makes iOnceInitFoodNum + 1 foods.
        for (int i = 0; i <= iOnceInitFoodNum; i++)
        {
            Vector2 v;
            if (FightManager.mode == GameConfig.pveRoyaleMode)
                v = RoyaleSpawn._instance.getRandomTargetPosExcludeStone();
            else
                v = new Vector2(
                 Random.Range(GameConfig.minX + 0.4f, GameConfig.maxX - 0.4f),
                 Random.Range(GameConfig.minY + 0.4f, GameConfig.maxY - 0.4f));

            GameObject food = Instantiate(shuiguoFoodPrefab, v, Quaternion.identity);
            
            Sprite sp = arrShuiGuoFood[Random.Range(0, arrShuiGuoFood.Length)];
            food.GetComponent<SpriteRenderer>().sprite = sp;

            foodAlllist.Add(food);

        }
    }

    //食物加入到吸引队列
    public static void add_move_food(GameObject food , GameObject targetObj , float endTime) {
        // A fresh id is assigned only when the id is zero or below, so requeuing the same food
        // overwrites its deadline and target instead of adding a second entry.
        if (food.GetComponent<PullFood>().id <= 0)
        {
            iFoodId++;
            food.GetComponent<PullFood>().id = iFoodId;
        }
        int id = food.GetComponent<PullFood>().id;
        // The relative duration becomes an absolute time, e.g. 1.5 queued at 10.0 ends at 11.5.
        mpFoodEndTime[id] = Time.time + endTime;
        mpFoodTargetObj[id] = targetObj;
        mpFoodOriginObj[id] = food;
        if (!mpFoodOriginScale.ContainsKey(id))
        {
            mpFoodOriginScale[id] = food.gameObject.transform.localScale;
        }
    }
    public static void remove_move_food(GameObject food)
    {
        if (food == null) {
            return;
        }
        int id = food.GetComponent<PullFood>().id;
        if (mpFoodTargetObj.ContainsKey(id))
        {
            mpFoodTargetObj.Remove(id);
        }
        if (mpFoodOriginObj.ContainsKey(id))
        {
            mpFoodOriginObj.Remove(id);
        }
        if (mpFoodEndTime.ContainsKey(id))
        {
            mpFoodEndTime.Remove(id);
        }
    }
    public static void remove_move_id(int id)
    {
        if (mpFoodTargetObj.ContainsKey(id))
        {
            mpFoodTargetObj.Remove(id);
        }
        if (mpFoodOriginObj.ContainsKey(id))
        {
            mpFoodOriginObj.Remove(id);
        }
        if (mpFoodEndTime.ContainsKey(id))
        {
            mpFoodEndTime.Remove(id);
        }
    }
    //处理pull食物
    void FixedUpdate()
    {
        if (mpFoodEndTime.Count <= 0 )
        {
            return;
        }

        // Keys are copied because remove_move_id changes the dictionary, and changing it while
        // enumerating its Keys throws.
        List<int> keys = new List<int>(mpFoodEndTime.Keys);
        foreach (int id in keys)
        {
            float endTime = mpFoodEndTime[id];
            GameObject origin = mpFoodOriginObj[id];
            // A destroyed Unity object compares equal to null, so its entries are dropped.
            if (origin == null)
            {
                remove_move_id(id);
            }
            else if (endTime < Time.time || !mpFoodTargetObj.ContainsKey(id) || mpFoodTargetObj[id] == null)
            {
                // Entries are removed before stop_pull, so the food is out of the queue when its
                // own handler runs.
                remove_move_id(id);
                if (origin.GetComponent<PullFood>() != null)
                {
                    origin.GetComponent<PullFood>().stop_pull();
                }
               
                continue;
            }
            else
            {
                GameObject target = mpFoodTargetObj[id];


                if (target != null)
                {
                    // Speed ramps as the deadline nears: with the whole second of a pull (PullFood's
                    // Step) left it is maxPullSpeed/12, and at the deadline the full maxPullSpeed.
                    float pull_speed = (1 - (endTime - Time.time) / 12 * 11) * (maxPullSpeed);
                    // Vector3.Lerp clamps its fraction to 0..1; with a fraction of 6 × 0.02 = 0.12
                    // the food covers 12% of the remaining gap in that step.
                    origin.transform.position = Vector3.Lerp(origin.transform.position, target.transform.position, pull_speed * Time.fixedDeltaTime);
                }
            }
        }

    }

    public bool isPull(int id) {
        // Returns true only for a queued id whose deadline has already passed; an unknown id or
        // one still before its deadline gives false.
        if (!mpFoodEndTime.ContainsKey(id)) {
            return false;
        }
        if (Time.time > mpFoodEndTime[id]) {
            return true;
        }
        return false;
    }
}
