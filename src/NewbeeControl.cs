/*
 * Keeps the first-time hints for five game modes and a per-mode history of past scores, both
 * stored through GameSaveData. checkShowOneShoushi hides every hint object and then shows only the
 * first mode, in a fixed order, whose flag is still zero or less. recordClick sets that mode's
 * flag to 1 and saves, so the next check moves on to the following mode. addPlayerScore appends
 * results to a '#'-separated string that holds one '|'-separated segment per mode number, and
 * getPlayerSkillLevel reads the same segment back to grade the player between 0.1 and 1.0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewbeeControl : MonoBehaviour {
	/// <summary>
	/// Set only by the first Awake; a later copy leaves it pointing at the persisted object, though
	/// its own Start still runs the hint check.
	/// </summary>
	public static NewbeeControl _instance;

	/// <summary>
	/// These bound getPlayerSkillLevel's result; missing or empty history gives the minimum.
	/// </summary>
	static float minSkillLevel = 0.1f;
	static float maxSkillLevel = 1.0f;

	public GameObject pveRoyaleShouShi;
	public GameObject classicModeShouShi;
	public GameObject pveBlockShouShi;
	public GameObject skyModeShouShi;
	public GameObject colorModeShoushi;
	// Use this for initialization
	void Awake () {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void checkShowOneShoushi(){
		// If any of the five hint objects is unassigned, the method returns before hiding or
		// showing any of them.
		if (pveRoyaleShouShi == null||classicModeShouShi == null||pveBlockShouShi == null || skyModeShouShi == null || colorModeShoushi == null){
			return;
		}
		pveRoyaleShouShi.SetActive (false);
		classicModeShouShi.SetActive (false);
		pveBlockShouShi.SetActive (false);
		skyModeShouShi.SetActive (false);
		colorModeShoushi.SetActive (false);

		if(GameSaveData.bNewPveRoyaleFlag<=0){
			pveRoyaleShouShi.SetActive (true);
			return;
		}

		if(GameSaveData.bNewClassicModeFlag<=0){
			classicModeShouShi.SetActive (true);
			return;
		}

		if(GameSaveData.bNewPveBlockModeFlag<=0){
			pveBlockShouShi.SetActive (true);
			return;
		}

		if(GameSaveData.bNewSkyModeFlag<=0){
			skyModeShouShi.SetActive (true);
			return;
		}

		if(GameSaveData.bNewColorModeFlag<=0){
			colorModeShoushi.SetActive (true);
			return;
		}
	}

	public void recordClick(int mode){
		if (mode == GameConfig.pveRoyaleMode) {
			GameSaveData.bNewPveRoyaleFlag = 1;
			
		}else if (mode == GameConfig.classicMode) {
			GameSaveData.bNewClassicModeFlag = 1;
			
		}else if (mode == GameConfig.pveBlockMode) {
			GameSaveData.bNewPveBlockModeFlag = 1;
			
		}else if (mode == GameConfig.pveSkyMode) {
			GameSaveData.bNewSkyModeFlag = 1;
			
		}else if (mode == GameConfig.pveColorMode) {
			GameSaveData.bNewColorModeFlag = 1;
			
		}

		// Saving runs even when mode matches none of the five modes. Hints are not refreshed here,
		// so checkShowOneShoushi has to run again to show the next one.
		GameSaveData.Save ();
	}

	// 0.1 - 1.0 : 数值越大水平越高
	public float getPlayerSkillLevel(int mode){
		float fRet = maxSkillLevel;
		string cData = "";

		List<string> cGradeList = new List<string> (GameSaveData.cNewbeeData.Split ('#'));
		// mode is used as an index into the '#'-separated segments, so a save string with too few
		// segments yields the minimum level instead of an out-of-range index.
		if (cGradeList.Count < mode + 1) {
			return minSkillLevel;
		}

		cData = cGradeList [mode];
		if (cData.Length <= 0) {
			return minSkillLevel;
		}

		List<string> cScoreList = new List<string>(cData.Split('|'));

		if (cScoreList.Count <= 0) {
			return minSkillLevel;
		}
		// With 100 or more recorded results, the player is rated at the maximum without the scores
		// being read.
		if (cScoreList.Count >= 100) {
			return maxSkillLevel;
		}

		// Each result adds a step by tier: in pveRoyaleMode lower values count as better, in the
		// other modes higher ones. For example, pveBlockMode scores 160|120|40 give 0.1 + 0.1 +
		// 0.05 = 0.25, because 40 is below every tier. A mode outside these branches stays at 0.1.
		fRet = minSkillLevel;

		if (mode == GameConfig.pveRoyaleMode) {
			foreach (string cStrVal in cScoreList) {
				int iVal = int.Parse (cStrVal);

				if (iVal <= 1) {
					fRet += 0.1f;

				} else if (iVal <= 2) {
					fRet += 0.05f;
				} else if (iVal <= 5) {
					fRet += 0.025f;
				}
			}
		} else if (mode == GameConfig.classicMode||mode == GameConfig.limitMode) {
			foreach (string cStrVal in cScoreList) {
				int iVal = int.Parse (cStrVal);
				if (iVal >= 500) {
					fRet += 0.1f;
				}else if (iVal >= 200) {
					fRet += 0.05f;
				}
			}
		} else if (mode == GameConfig.pveBlockMode) {
			foreach (string cStrVal in cScoreList) {
				int iVal = int.Parse (cStrVal);
				if(iVal>= 150){
					fRet += 0.1f;
				} else if (iVal >= 100) {
					fRet += 0.05f;
				} else if (iVal >= 50) {
					fRet += 0.025f;
				}
			}
		} else if (mode == GameConfig.pveSkyMode) {
			foreach (string cStrVal in cScoreList) {
				int iVal = int.Parse (cStrVal);
				if(iVal>= 20){
					fRet += 0.1f;
				} else if (iVal >= 10) {
					fRet += 0.05f;
				} else if (iVal >= 5) {
					fRet += 0.025f;
				}
			}
		} else if (mode == GameConfig.pveColorMode) {
			foreach (string cStrVal in cScoreList) {
				int iVal = int.Parse (cStrVal);
				if(iVal>= 15){
					fRet += 0.1f;
				} else if (iVal >= 10) {
					fRet += 0.05f;
				} else if (iVal >= 5) {
					fRet += 0.025f;
				}
			}
		}

		// Ten top-tier results already reach 1.1 here, so the clamp is what holds the upper bound.
		if (fRet > maxSkillLevel) {
			fRet = maxSkillLevel;
		}

		return fRet;
	}

	public void addPlayerScore(int mode,int score){

		string cData = "";

		List<string> cGradeList = new List<string> (GameSaveData.cNewbeeData.Split ('#'));
		// No segment is created for a mode past the end of the string, so the score is dropped and
		// nothing is saved.
		if (cGradeList.Count < mode + 1) {
			return ;
		}

		cData = cGradeList [mode];
		if (cData.Length <= 0) {
			cData = score.ToString ();
		} else {
			// A segment "3" with score 7 becomes "3|7"; an empty segment becomes just "7".
			cData = cData + "|" + score.ToString ();
		}
			
		cGradeList [mode] = cData;
		// The other segments are joined back unchanged, so each mode keeps its position.
		GameSaveData.cNewbeeData = String.Join ("#",cGradeList.ToArray ());


		GameSaveData.Save ();
	}

	// Use this for initialization
	void Start () {
		checkShowOneShoushi ();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
