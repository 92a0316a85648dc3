/*
 * Shows and spins a loading sprite once beginLoad is called. Awake makes the most recently woken
 * instance the static _instance.
 */
using UnityEngine;

public class LoadingFightMgr : MonoBehaviour {

	public GameObject loadingSprite;
	public static LoadingFightMgr _instance;
	bool bLoad = false;
	public float rotateSpeed = 150f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (bLoad && loadingSprite != null)
		{
			if (!loadingSprite.active)
			{
				loadingSprite.SetActive(true);
			}
			// The speed is in degrees per second, scaled by frame time: 150 at 60 fps turns 2.5
			// degrees per frame.
			loadingSprite.transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
		}
	}
	
	public void beginLoad() {
		bLoad = true;
	}
}
