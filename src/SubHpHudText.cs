/*
 * Shows floating HUD numbers on mouse clicks: the left button adds -10 in red and the right button
 * adds +10 in green, each staying for one second.
 */
using UnityEngine;

public class SubHpHudText : MonoBehaviour
{
    private HUDText text;

    private void Start()
    {
        this.text = base.GetComponent<HUDText>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.text.Add(-10, Color.red, 1f);
        }
        if (Input.GetMouseButtonDown(1))
        {
            this.text.Add(10, Color.green, 1f);
        }
    }
}
