/*
 * Guides a new player through two fight-scene hints in turn, using counters stored in
 * GameSaveData. The use-item hint shows while bUseItemFlag is 3 or less, and only after that does
 * the speed-up hint show, while bSpeedUpFlag is 0 or less. Start hides both and then shows at most
 * one; the click handlers update the counters, save, and switch between the hints.
 */
using UnityEngine;

public class NewbeeControlFightScene : MonoBehaviour {
	public GameObject UseItemShouShiObj;
	public GameObject SpeedUpShouShiObj;
	public static NewbeeControlFightScene _instance;
	// Use this for initialization
	void Awake () {
		_instance = this;
	}

	void Start () {
		if (SpeedUpShouShiObj) {
			SpeedUpShouShiObj.SetActive (false);
		}
		if (UseItemShouShiObj) {
			UseItemShouShiObj.SetActive (false);
		}

		if (GameSaveData.bUseItemFlag <= 3) {
			if(UseItemShouShiObj){
				UseItemShouShiObj.SetActive (true);
			}
		} else if (GameSaveData.bSpeedUpFlag <=0) {
			if(SpeedUpShouShiObj){
				SpeedUpShouShiObj.SetActive (true);
			}
		}
	}

	public void clickSpeedUpBtn(){
		if(GameSaveData.bSpeedUpFlag<=0){
			if(SpeedUpShouShiObj){
				SpeedUpShouShiObj.SetActive (false);
			}
			GameSaveData.bSpeedUpFlag = 1;
			GameSaveData.Save ();

			if (GameSaveData.bUseItemFlag <= 3) {
				if(UseItemShouShiObj){
					UseItemShouShiObj.SetActive (true);
				}
			} 
		}
	}

	public void clickUseItemBtn(){
		if (GameSaveData.bUseItemFlag <= 3) {
			// Starting from 0, the fourth click brings the counter to 4, which hides the use-item
			// hint and, if speed-up was never pressed, shows that one instead.
			GameSaveData.bUseItemFlag++;
			GameSaveData.Save ();

			if (GameSaveData.bUseItemFlag > 3 && UseItemShouShiObj) {
				UseItemShouShiObj.SetActive (false);
			}

			if (GameSaveData.bUseItemFlag > 3 && GameSaveData.bSpeedUpFlag <= 0) {
				if(SpeedUpShouShiObj){
					SpeedUpShouShiObj.SetActive (true);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
