using UnityEngine;

/// <summary>
/// Shared sky-mode tuning values read as statics.
/// </summary>
public class SkyModeGameConfig : MonoBehaviour
{
    public static int iSpeed = 6;
    public static int iMaxBodyNum = 10;
    public static float fMinBodyDistance = 0.4f;
    public static int iXcnt = 5;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
