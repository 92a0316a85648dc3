/*
 * Records which snake root object an item came from, through a plain setter and getter on one
 * private field.
 */
using UnityEngine;

public class UsedItem : MonoBehaviour
{
    private GameObject oFromHeadAll;

    public UsedItem()
    {
    }

    public GameObject getFromHeadAll()
    {
        return this.oFromHeadAll;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void setFromHeadAll(GameObject tmpHeadAll)
    {
        this.oFromHeadAll = tmpHeadAll;
    }
}
