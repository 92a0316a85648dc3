/*
 * Holds up to GameConfig.maxBagItem item objects, hiding each as it is stored and handing them out
 * first in, first out through getItem and removeItem. randomPosAllItem drops every stored item
 * back into the world near the bag and passes it to RoyaleSpawn for recycling, while addRewardItem
 * fills the bag from RoyaleSpawn's reward items.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bag : MonoBehaviour
{
    public List<GameObject> arrItem = new List<GameObject>();

    private void Awake()
    {
        arrItem = new List<GameObject>();
    }

    public void addItem(GameObject itemObj)
    {
        if (itemObj == null)
        {
            Debug.Log("add item is null");
            return;
        }

        // An item offered when the bag is full is not stored and stays active in the scene.
        if (arrItem.Count >= GameConfig.maxBagItem)
        {
            return;
        }

        arrItem.Add(itemObj);
        itemObj.SetActive(false);
    }

    public void removeItem()
    {
        if (arrItem.Count <= 0)
        {
            return;
        }

        arrItem.RemoveAt(0);
    }

    public GameObject getItem()
    {
        if (arrItem.Count <= 0)
        {
            return null;
        }

        return arrItem[0];
    }

    public int getItemCnt()
    {
        return arrItem.Count;
    }

    public void randomPosAllItem()
    {
        foreach (var obj in arrItem)
        {
            if (obj != null)
            {
                // Each axis gets an offset from 0 to fDistanceLocId, so items land only at or
                // above and to the right of the bag's position.
                obj.transform.position = new Vector2(transform.position.x + Random.Range(0f, GameConfig.fDistanceLocId),
                    transform.position.y + Random.Range(0f, GameConfig.fDistanceLocId));
                obj.SetActive(true);
                RoyaleSpawn._instance.addRecyleItem(obj);
            }
        }
    }

    public void addRewardItem()
    {
        if (RoyaleSpawn._instance == null)
        {
            Debug.Log("addRewardItem err, RoyaleSpawn._instance is null");
            return;
        }

        var arrRewardItem = RoyaleSpawn._instance.createRewardBagItem();
        foreach (var itemObj in arrRewardItem)
        {
            addItem(itemObj);
        }
    }
}
