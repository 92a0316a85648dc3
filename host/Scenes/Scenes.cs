// The scene table: for each scene name the game loads, a method that creates its objects with the
// game's components and the fields Unity's scene files would set. Art and sound are blank.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public const string First = "loading";

    public static void Register()
    {
        Engine.RegisterScene(First, Loading);
        Engine.RegisterScene("main", MainMenu);
        Engine.RegisterScene("SnakeVsBlock", SnakeVsBlock);
        Engine.RegisterScene("shop", ShopScreen);
        Engine.RegisterScene("name", NameScreen);
        Engine.RegisterScene("rank", Rank);
        Engine.RegisterScene("chat", ChatScreen);
        Engine.RegisterScene("comment", CommentScreen);
        Engine.RegisterScene("help", HelpScreen);
        Engine.RegisterScene("fight", Fight);
        Engine.RegisterScene("gameOver", GameOverScene);
    }

    /// <summary>Lines about the game state the screen dump adds (e.g. the player in a fight).</summary>
    public static IEnumerable<string> Status()
    {
        if (LoadingFightMgr._instance != null && LoadingFightMgr._instance.loadingSprite != null && LoadingFightMgr._instance.loadingSprite.activeSelf)
            yield return "loading spinner: turning";
        foreach (string line in FightStatus()) yield return line;
    }

    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel l = Add<UILabel>(name, parent);
        l.text = text;
        return l;
    }
}
