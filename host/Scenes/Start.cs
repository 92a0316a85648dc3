// The first (loading) scene, the main menu and the block-mode scene.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// This is the First scene the host loads. CheckAppUpdate gets its notice label and both
    /// buttons; the other managers are bare scripts on their own objects.
    /// </summary>
    static void Loading()
    {
        Transform ui = Obj("UI Root").transform;
        CheckAppUpdate update = Obj("CheckAppUpdate", ui).AddComponent<CheckAppUpdate>();
        update.noticeMsgLabel = Label("noticeMsgLabel", ui);
        update.confirmUpdateButton = Obj("confirmUpdateButton", ui);
        update.exitGameButton = Obj("exitGameButton", ui);
        Obj("ResourceMgr").AddComponent<ResourceMgr>();
        Obj("LuaLoadMgr").AddComponent<LuaLoadMgr>();
        Obj("clientapp").AddComponent<clientapp>();
        Obj("XiaoMiSDK").AddComponent<XiaoMiSDK>();
        Obj("JsonNetwork").AddComponent<JsonNetwork>();
        Obj("CheckCreateLogin").AddComponent<CheckCreateLogin>().LoginObj = Engine.Asset(() =>
        {
            // The login prefab's script is given a Lua text asset loaded from Resources under the
            // name cs2LuaInterface.lua.
            var login = new GameObject("Login").AddComponent<KBEngine.Login>();
            login.luaScript = Resources.Load<TextAsset>("cs2LuaInterface.lua");
            return login.gameObject;
        });
    }

    static void MainMenu()
    {
        Transform ui = Obj("UI Root").transform;
        ExtraMainMenu menu = Obj("ExtraMainMenu", ui).AddComponent<ExtraMainMenu>();
        menu.NameLabel = Label("NameLabel", ui);
        menu.GoldNumLabel = Label("GoldNumLabel", ui);
        LoadingFightMgr loading = Obj("LoadingFightMgr", ui).AddComponent<LoadingFightMgr>();
        loading.loadingSprite = Obj("loadingSprite", ui);
        // The spinner starts hidden, as on the game-over screen, so the dump reports it only once
        // something activates it.
        loading.loadingSprite.SetActive(false);
        Obj("ScreenManager").AddComponent<ScreenManager>();
        Obj("GameSaveData").AddComponent<GameSaveData>();
        Obj("CheckSignature").AddComponent<CheckSignature>();
        // Mode buttons with their tutorial hints (NewbeeControl shows one), the shop button, and
        // the language buttons (`tap ChineseButton.OnClick`).
        NewbeeControl hints = Obj("NewbeeControl").AddComponent<NewbeeControl>();
        // Hint names the hand after its button, e.g. RoyaleButtonHint, as a child of it;
        // LimitButton, OnlineButton and ShopButton get no hint.
        hints.pveRoyaleShouShi = Hint(LocalizedLabel("RoyaleButton", ui, "Battle Royale").transform);
        hints.classicModeShouShi = Hint(LocalizedLabel("ClassicButton", ui, "Endless Mode").transform);
        LocalizedLabel("LimitButton", ui, "Time Mode");
        LocalizedLabel("OnlineButton", ui, "Online Mode");
        hints.pveBlockShouShi = Hint(LocalizedLabel("BlockButton", ui, "Blocks").transform);
        hints.skyModeShouShi = Hint(Obj("SkyButton", ui).transform);
        hints.colorModeShoushi = Hint(Obj("ColorButton", ui).transform);
        LocalizedLabel("ShopButton", ui, "Shop");
        // Each language button shows its own name in that language and sets _Language to the name
        // the SetLanguage script switches to.
        Label("EnglishButton", ui, "English").gameObject.AddComponent<I2.Loc.SetLanguage>()._Language = "English";
        Label("ChineseButton", ui, "中文").gameObject.AddComponent<I2.Loc.SetLanguage>()._Language = "Chinese";
    }

    /// <summary>A tutorial hint on a button: a hand pointing at it.</summary>
    static GameObject Hint(Transform button) => Label(button.name + "Hint", button, "☝").gameObject;

    /// <summary>
    /// The block-mode scene holds only a ScreenManager.
    /// </summary>
    static void SnakeVsBlock()
    {
        Obj("ScreenManager").AddComponent<ScreenManager>();
    }
}
