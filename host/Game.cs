// The host's command loop: each command is followed by frames of game time (`wait` gives how
// many), so the game runs at a fixed rate of game time however fast commands are typed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Game
{
    readonly TextWriter output;

    public Game(TextWriter output)
    {
        this.output = output;
        Engine.Output = output.WriteLine;
    }

    /// <summary>Registers the scene table and loads the first scene.</summary>
    public void Start()
    {
        // The project's fixed timestep: the game's body path (GameConfig.fMoveBodyClock) and the
        // head's turn cap (27 degrees = 540 deg/s x 0.05 s) are made for 0.05 s.
        Time.fixedDeltaTime = 0.05f;
        Scenes.Register();
        Engine.LoadScene(Scenes.First);
        Engine.Step();
    }

    /// <summary>Runs one typed command; false when the host should stop.</summary>
    public bool Execute(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        switch (parts[0])
        {
            case "wait":
                Engine.Run(parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1f);
                return !Engine.QuitRequested;
            case "tap":
                if (parts.Length < 2) { output.WriteLine("usage: tap HANDLER"); return true; }
                Tap(parts[1]);
                break;
            case "stick":
                if (parts.Length < 3) { output.WriteLine("usage: stick X Y"); return true; }
                string[] xy = (parts[1] + " " + parts[2]).Split(' ');
                EasyJoystick.Hold(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                break;
            case "type":
                if (parts.Length < 2) { output.WriteLine("usage: type OBJECT TEXT"); return true; }
                TypeText(parts[1], parts.Length > 2 ? parts[2] : "");
                break;
            case "screen":
                output.Write(Screen());
                return true;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                return true;
        }
        Engine.Step();
        return !Engine.QuitRequested;
    }

    static IEnumerable<MonoBehaviour> Scripts() =>
        Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>());

    /// <summary>A button press: the handler of that name on a script of the current scene
    /// (scripts kept from earlier scenes come last).</summary>
    public void Tap(string handler)
    {
        // `tap OBJECT.HANDLER` presses one named button, e.g. `tap ChineseButton.OnClick`.
        int dot = handler.IndexOf('.');
        string target = dot > 0 ? handler.Substring(0, dot) : null;
        handler = handler.Substring(dot + 1);
        foreach (MonoBehaviour b in Scripts().Where(s => target == null || s.name == target).OrderBy(s => Engine.IsKept(s.gameObject)))
        {
            MethodInfo m = Engine.FindMethod(b.GetType(), handler, 0);
            if (m == null) continue;
            output.WriteLine("> " + b.GetType().Name + "." + handler);
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        output.WriteLine("no button with handler " + handler + " in scene " + Engine.SceneName);
    }

    /// <summary>Sets the text of the named label or input.</summary>
    public void TypeText(string name, string text)
    {
        GameObject go = GameObject.Find(name);
        UILabel label = go == null ? null : go.GetComponent<UILabel>();
        if (label == null) { output.WriteLine("no input named " + name); return; }
        label.text = text;
    }

    /// <summary>The screen dump: scene, visible labels, IMGUI text, pop-ups, the player.</summary>
    public string Screen()
    {
        var s = new StringWriter();
        s.WriteLine("scene: " + Engine.SceneName + (UnityEngine.Screen.orientation == ScreenOrientation.Portrait ? " (portrait)" : ""));
        foreach (MonoBehaviour b in Scripts())
        {
            if (!b.enabled) continue;
            if (b is UILabel l && l.text.Length > 0) s.WriteLine("  " + b.name + ": " + l.text);
            if (b is UITextList list) foreach (string p in list.paragraphs) s.WriteLine("  " + b.name + "| " + p);
            if (b is HUDText hud) foreach (HUDText.Entry e in hud.entries) s.WriteLine("  pop-up: " + e.text);
        }
        foreach (string t in Engine.GuiTexts) if (t.Length > 0) s.WriteLine("  gui: " + t);
        foreach (string t in Scenes.Status()) s.WriteLine("  " + t);
        return s.ToString();
    }
}
