// Stand-in for the NGUI widgets the game uses besides UILabel: sprites, buttons, the chat text
// list, event listeners, tweens and NGUITools, written from their callers.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
}

/// <summary>A scrolling list of text lines.</summary>
public class UITextList : MonoBehaviour
{
    public int paragraphHistory = 100;
    public readonly List<string> paragraphs = new List<string>();
    public void Clear() => paragraphs.Clear();
    public void Add(string text)
    {
        paragraphs.Add(text);
        if (paragraphs.Count > paragraphHistory) paragraphs.RemoveAt(0);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
}

/// <summary>NGUI's tweens animate the art; nothing is drawn here, so they only take the calls.</summary>
public class UITweener : MonoBehaviour
{
    public void ResetToBeginning() { }
    public void Play() { }
}
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }
public class TweenScale : UITweener { }

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }
    public static int RandomRange(int min, int max) => min == max ? min : Random.Range(min, max + 1);
}

/// <summary>NGUI's inventory example item: only its equipment slots are named by the game.</summary>
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
}
