/*
 * Runs the name and profile screen. On start it loads saved data and fills the labels with the
 * stored name and the best scores for each mode. It also asks a Lua module, through the
 * IuserGameData binding, for gold, libao and removead counts. The libao and removead labels get a
 * localization term chosen by whether their count is above zero. confirmName checks the entered
 * name's length, saves it locally, sends it through Login and reports the outcome on retMsgLabel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using I2.Loc;
using Login = KBEngine.Login;


public class Name : MonoBehaviour
{
    /// <summary>
    /// luaenv.Global.Get maps the Lua global table "userGameData" onto this interface so its
    /// functions can be called from C#, and CSharpCallLua marks it for that binding.
    /// </summary>
    [XLua.CSharpCallLua]
    public interface IuserGameData
    {
        int getGoldMoney();

        int getLibao();

        int getRemovead();
    }

    public UILabel inputTextLabel;
    public UILabel retMsgLabel;

    public UILabel classicLengthLabel;
    public UILabel classicKillLabel;
    public UILabel limitLengthLabel;
    public UILabel limitKillLabel;
    public UILabel pvpFreeLengthLabel;
    public UILabel pvpFreeKillLabel;
    public UILabel pveRoyaleChickenLabel;
    public UILabel pveBlockScore;
    public UILabel goldMoneyLabel;
    public UILabel libaoLabel;
    public UILabel removeadLabel;
    IuserGameData getTmpIuserGameData()
    {
        // Every getter repeats the require and the lookup, but Lua's require returns the cached
        // module after the first load, so the script is not re-run.
        XLua.LuaEnv luaenv =LuaEnvMgr.get_instance();
        luaenv.DoString("require('userGameData')");
        IuserGameData moudle = luaenv.Global.Get<IuserGameData>("userGameData");
        return moudle;
    }

    int getGoldMoney()
    {
        int retval = 0;
        IuserGameData tmpInstance= getTmpIuserGameData();
        retval = tmpInstance.getGoldMoney();
        return retval;
    }

    int getLibao()
    {
        int retval = 0;
        IuserGameData tmpInstance = getTmpIuserGameData();
        retval = tmpInstance.getLibao();
        return retval;
    }

    int getRemovead()
    {
        int retval = 0;
        IuserGameData tmpInstance = getTmpIuserGameData();
        retval = tmpInstance.getRemovead();
        return retval;
    }

    void Start()
    {
        string tmpName= string.Empty;
        GameSaveData.Load();
        tmpName = GameSaveData.cPlayerName;
        inputTextLabel.text = tmpName;
        retMsgLabel.text = string.Empty;
        classicLengthLabel.text = GameSaveData.maxClassicLength.ToString();
        classicKillLabel.text = GameSaveData.maxClassicKill.ToString();
        limitLengthLabel.text = GameSaveData.maxLimitLength.ToString();
        limitKillLabel.text = GameSaveData.maxLimitKill.ToString();
        pvpFreeKillLabel.text = GameSaveData.maxPvpFreeKill.ToString();
        pvpFreeLengthLabel.text = GameSaveData.maxPvpFreeLength.ToString();
        pveRoyaleChickenLabel.text = GameSaveData.maxPveRoyaleChicken.ToString();
        pveBlockScore.text = GameSaveData.maxPveBlockScore.ToString();
        //金币
        goldMoneyLabel.text = getGoldMoney().ToString();

        // Text comes from the Localize component, so a term is set rather than the text. A count
        // above zero, e.g. 1, picks "Have"; 0 or less picks "Go to Shop".
        Localize tmpCmp = libaoLabel.gameObject.GetComponent<Localize>();
        if (getLibao() >0)
        { 
            tmpCmp.SetTerm("Have");
        }
        else
        {
            tmpCmp.SetTerm("Go to Shop");
        }

        tmpCmp = removeadLabel.gameObject.GetComponent<Localize>();
        if (getRemovead()>0)
        {
            tmpCmp.SetTerm("Have");
        }
        else
        {
            tmpCmp.SetTerm("Go to Shop");
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    void noticeMsg(string cMsg)
    {
        retMsgLabel.text = cMsg;
    }

    void confirmName()
    {

        string inputName = ((object)inputTextLabel.text).ToString();

        // Accepted names are 1 to 16 characters. An empty name fails here and a 17-character one
        // fails the next check, in both cases before anything is saved.
        if (inputName.Length <= 0)
        {
            noticeMsg("Input is too short, please input again....");
            return;
        }


        if (inputName.Length > 16)
        {
            noticeMsg("Input is too long, please input again....");
            return;
        }


        // The name is saved locally before the Login call, so the local copy changes whatever that
        // call does.
        GameSaveData.cPlayerName = inputName;
        GameSaveData.Save();

        inputTextLabel.text = inputName;

        Login._instance.update_avatar_name(inputName);
        Debug.Log("改名send:Time " + Time.time.ToString());
        // Success is reported right after sending, without waiting for any reply.
        noticeMsg("Rename successful");
    }

    void jumpBackMain()
    {
        StartCoroutine(backMain());
    }
    IEnumerator backMain()
    {
        // After the 0.4 s delay the scene loads through ResourceMgr, not Application.LoadLevel.
        yield return new WaitForSeconds(0.4f);
        ResourceMgr.getInstance().LoadScene("main");
    }
}
