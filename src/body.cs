/*
 * Holds per-segment state for a body piece; on Start it caches the head child of headObj and its
 * head component, and derives a direction-change step from GameConfig.
 */
using UnityEngine;

public class body : MonoBehaviour
{
    public GameObject last;
    public int num;

    private Vector2 direction = new Vector2(1f, 0f); //前进方向
    private float speed;//刷新间隔

    public GameObject headObj;
    private GameObject head;
    private head headScript;
    private float fChangeDirStep;

    public bool isDie;

    public float iXOrigRate = 0.5f;
    public float iYOrigRate = 0.5f;

    private void Start()
    {
        speed = GameConfig.speed;
        head = headObj.transform.Find("head").gameObject;
        headScript = headObj.transform.Find("head").transform.GetComponent<head>();
        // The minimum segment gap divided by twice the speed; for example, a gap of 1 and a speed
        // of 0.5 give 1.
        fChangeDirStep = GameConfig.minBodyDistance / (2f * speed);
    }

    float fChangeDirClock = 0;
}
