/*
 * Keeps a static registry of BodyManager instances and, on every physics step, calls
 * manager_move_update_by_tcsdzz on each registered one; instances join and leave through the
 * static add and remove methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllBodyManager : MonoBehaviour
{
    public static List<BodyManager> AllBodyMan = new List<BodyManager>();

    private float fClockCnt;

    private void Awake()
    {
        // Awake replaces the list, so entries added before this component wakes are dropped.
        AllBodyMan = new List<BodyManager>();
        fClockCnt = 0;
    }

    public static void add_all_body_man(BodyManager bodyMan)
    {
        AllBodyMan.Add(bodyMan);
    }

    public static void remove_all_body_man(BodyManager bodyMan)
    {
        AllBodyMan.Remove(bodyMan);
    }

    private void FixedUpdate()
    {
        foreach (var allManVar in AllBodyMan)
        {
            allManVar.manager_move_update_by_tcsdzz();
        }
    }

    private void OnDestroy()
    {
    }
}
