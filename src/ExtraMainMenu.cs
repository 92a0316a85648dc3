/*
 * Drives the main menu: Start loads the saved data and shows the player name and gold, and Update
 * keeps the gold label current. The remaining methods route the player onward, game modes through
 * SceneMgr.startFight and the other screens through ResourceMgr or SceneMgr scene loads.
 */
using UnityEngine;
using KBEngine;
public class ExtraMainMenu : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel GoldNumLabel;

    void Start()
    {
        GameSaveData.Load();
        NameLabel.text = GameSaveData.cPlayerName;
        GoldNumLabel.text = GameSaveData.goldMoney.ToString();
    }

    void Update()
    {
        // Refreshed every frame so gold changes made elsewhere appear at once.
        GoldNumLabel.text = GameSaveData.goldMoney.ToString();
    }

    void jumpColorMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.pveColorMode);
    }

    void jumpSkyMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.pveSkyMode);
    }

    void jumpClassicMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.classicMode);
    }

    void jumpLimitMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.limitMode);
    }

    void jumpPvpFreeMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.pvpFreeMode);
    }

    void jumpPveBlockMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.pveBlockMode);
    }

    void jumpPveRoyaleMode()
    {
        SceneMgr.GetInstance().startFight(GameConfig.pveRoyaleMode);
    }

    void Exit()
    {
        // Saving comes before quitting so the stored data is written first.
        GameSaveData.Save();
        Application.Quit();
    }

    void achievement()
    {
        ResourceMgr.instance.LoadScene("rank");
    }

    void jumpName()
    {
        ResourceMgr.instance.LoadScene("name");
    }

    void jumpHelp()
    {
        ResourceMgr.instance.LoadScene("help");
    }

    void jumpShop()
    {
        ResourceMgr.instance.LoadScene("shop");
    }

    void jumpChat()
    {
		SceneMgr.GetInstance().enterScene("chat");
    }
    void jumpCommentButton()
    {
        ResourceMgr.instance.LoadScene("comment");
    }
}
