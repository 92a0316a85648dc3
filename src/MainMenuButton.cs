/*
 * Drives main-menu navigation. On start it loads saved data and shows the stored player name. Each
 * action method starts a coroutine that waits a short fixed time, then loads another scene or
 * quits. The two fight entries load the same "fight" scene and differ only in the value they first
 * write to the static FightManager.mode. Exiting saves game data before quitting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class MainMenuButton : MonoBehaviour
{
    public UILabel nameLabel;
	void Start()
    {
        // Load runs first so the name read on the next line comes from saved data.
        GameSaveData.Load();
        nameLabel.text = GameSaveData.cPlayerName;
	}
	
	void Update()
    {
	}

    void jumpClassicMode()
    {
        StartCoroutine(startClassic());
    }
    IEnumerator startClassic()
    {
        FightManager.mode = GameConfig.classicMode;
        // The mode is written before the delay and scene load, so it is already set when "fight"
        // loads.
        yield return new WaitForSeconds(0.05f);
        Application.LoadLevel("fight");
    }


    void jumpName()
    {
        
        StartCoroutine(startName());
    }
    IEnumerator startName()
    {
        yield return new WaitForSeconds(0.05f);
        Application.LoadLevel("name");
    }

    void jumpLimitMode()
    {
        
        StartCoroutine(limitLevel());
    }
    IEnumerator limitLevel()
    {
        FightManager.mode = GameConfig.limitMode;
        yield return new WaitForSeconds(0.05f);
        Application.LoadLevel("fight");
    }

    void achievement()
    {
        StartCoroutine(achieveLevel());
    }
    IEnumerator achieveLevel()
    {
        // Waits 0.5 s, longer than the 0.05 s used by the other scene jumps.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("rank");
    }

    void jumpHelp()
    {
        StartCoroutine(achieveHelp());
    }
    void testButton()
    {
            // Both checks return early, so the name lookup below is reached only when an event
            // system and a selected object exist.
            if (EventSystem.current == null)
            {
                UnityEngine.Debug.Log("current null");
                return;
            }
            else if (EventSystem.current.currentSelectedGameObject == null)
            {
                UnityEngine.Debug.Log("currentSelectedGameObject null");
                return;
            }
        string mystr = EventSystem.current.currentSelectedGameObject.gameObject.name;
            UnityEngine.Debug.Log(" xx: "+mystr);
    }
    IEnumerator achieveHelp()
    {
        yield return new WaitForSeconds(0.05f);
        Application.LoadLevel("help");
    }

    void Exit()
    {
        StartCoroutine(exitGame());
    }

    IEnumerator exitGame()
    {
        yield return new WaitForSeconds(0.6f);
        // Saving comes after the 0.6 s delay but before Quit, so data is written before the
        // application closes.
        GameSaveData.Save();
        Application.Quit();
    }

}
