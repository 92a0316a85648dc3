// The menu's screens: name, rank, chat, comment and help, each with the labels and inputs its script reads.
using I2.Loc;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// All these labels start empty, so the screen dump shows only those the Name script later
    /// fills.
    /// </summary>
    static void NameScreen()
    {
        Transform ui = Obj("UI Root").transform;
        Name name = Obj("Name", ui).AddComponent<Name>();
        name.inputTextLabel = Label("inputTextLabel", ui);
        name.retMsgLabel = Label("retMsgLabel", ui);
        name.classicLengthLabel = Label("classicLengthLabel", ui);
        name.classicKillLabel = Label("classicKillLabel", ui);
        name.limitLengthLabel = Label("limitLengthLabel", ui);
        name.limitKillLabel = Label("limitKillLabel", ui);
        name.pvpFreeLengthLabel = Label("pvpFreeLengthLabel", ui);
        name.pvpFreeKillLabel = Label("pvpFreeKillLabel", ui);
        name.pveRoyaleChickenLabel = Label("pveRoyaleChickenLabel", ui);
        name.pveBlockScore = Label("pveBlockScore", ui);
        name.goldMoneyLabel = Label("goldMoneyLabel", ui);
        name.libaoLabel = Label("libaoLabel", ui);
        // The gift and remove-ads labels get a Localize with no Term set here.
        name.libaoLabel.gameObject.AddComponent<Localize>();
        name.removeadLabel = Label("removeadLabel", ui);
        name.removeadLabel.gameObject.AddComponent<Localize>();
    }

    /// <summary>
    /// The record screen reuses four of the name screen's label names, with the same meaning of
    /// classic and limit length and kill.
    /// </summary>
    static void Rank()
    {
        Transform ui = Obj("UI Root").transform;
        Achivement rank = Obj("Achivement", ui).AddComponent<Achivement>();
        rank.classicLengthLabel = Label("classicLengthLabel", ui);
        rank.classicKillLabel = Label("classicKillLabel", ui);
        rank.limitLengthLabel = Label("limitLengthLabel", ui);
        rank.limitKillLabel = Label("limitKillLabel", ui);
    }

    static void ChatScreen()
    {
        Transform ui = Obj("UI Root").transform;
        Chat chat = Obj("Chat", ui).AddComponent<Chat>();
        // The dump prints each paragraph of this list as "textlist1| text".
        chat.textlist1 = Add<UITextList>("textlist1", ui);
        chat.inputTextLabel = Label("inputTextLabel", ui);
    }

    /// <summary>
    /// The comment and help screens get only their script under UI Root, with no fields set.
    /// </summary>
    static void CommentScreen() => Obj("Comment", Obj("UI Root").transform).AddComponent<Comment>();

    static void HelpScreen() => Obj("Help", Obj("UI Root").transform).AddComponent<Help>();
}
