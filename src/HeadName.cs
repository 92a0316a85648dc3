/*
 * Sets the TextMesh label shown above a snake's head. Start hands the object to SceneMgr.
 * setPvpName uses a name it is given. createPveName chooses the saved player name or an enemy name
 * by the tag of the sibling "head" and records the name as used.
 */
using UnityEngine;

public class HeadName : MonoBehaviour {
	public string cName = "default";

	// Use this for initialization
	void Start () {
		SceneMgr.GetInstance ().initHeadName (this.gameObject);
	}

	public void setPvpName(string pvpName){
		cName = pvpName;
		transform.GetComponent<TextMesh> ().text = cName;
	}

	public void createPveName(){
		// With any tag other than Player or enemy, cName keeps its current value.
		if (transform.parent.Find ("head").tag == "Player") {
			cName = GameSaveData.cPlayerName;
		}else if(transform.parent.Find ("head").tag == "enemy"){
			cName = getEnemyName ();
		}
		transform.GetComponent<TextMesh> ().text = cName;
		FightManager.arrUsedEnemyName.Add (cName);
	}

	string getEnemyName(){
		string cGotName = "default";
		int iRandIndex = 0;
		// Server names are used only when more than 15 are cached; otherwise the configured list
		// is used.
		if (GameSaveData.arrEnemyNameData.Count > 15){
			iRandIndex = Random.Range (0, GameSaveData.arrEnemyNameData.Count);
			cGotName = GameSaveData.arrEnemyNameData[iRandIndex];
		}else{
			iRandIndex = Random.Range (0, GameConfig.EnemyNameList.Length);
			cGotName = GameConfig.EnemyNameList [iRandIndex];
		}
		// A used, "default" or blank name is swapped for GameConfig.getRandEnemyName(), and that
		// name is not checked again.
		if(FightManager.arrUsedEnemyName.Contains(cGotName) || cGotName == "default" || cGotName.Replace(" ", string.Empty).Length <= 0){
			cGotName = GameConfig.getRandEnemyName ();
		}

		return cGotName;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
