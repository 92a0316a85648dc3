// The shop scene (ExtraMainMenu.jumpShop): the Shop screen and Purchaser, which initialises the
// store from the Lua module `purchaser` each time the shop opens until it has a store.
using I2.Loc;
using UnityEngine;

public static partial class Scenes
{
    static void ShopScreen()
    {
        Transform ui = Obj("UI Root").transform;
        Obj("Shop", ui).AddComponent<Shop>();
        LocalizedLabel("ShopTitle", ui, "Shop");
        LocalizedLabel("BackButton", ui, "Back");
        Obj("Purchaser").AddComponent<Purchaser>();
    }

    /// <summary>A label that shows an I2 term in the current language (a Localize beside it).</summary>
    static UILabel LocalizedLabel(string name, Transform parent, string term)
    {
        UILabel l = Label(name, parent);
        l.gameObject.AddComponent<Localize>().Term = term;
        return l;
    }
}
