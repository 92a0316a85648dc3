/*
 * Consumable item: when the player uses it, it sets the camera's royale telescope end time and
 * makes all grassland transparent; the item object is destroyed 0.1 seconds later in either case.
 */
using System;
using UnityEngine;

public class Telescope : MonoBehaviour
{
    public static int iContinueTime = 10;

    public Telescope()
    {
    }

    private void beginTelescopeEffect()
    {
        CameraFollow._instance.setRoyaleTelescopeEndTime();
        RoyaleSpawn._instance.beginAllGrasslandTransparent();
    }

    public void useItem(bool bPlayer)
    {
        if (bPlayer)
        {
            this.beginTelescopeEffect();
        }
        UnityEngine.Object.Destroy(base.gameObject, 0.1f);
    }

    private void Start()
    {
    }
}
