// Stand-in for the HUDText plugin (floating numbers over a target) and its UIFollowTarget: each
// added entry is kept for its duration; the host's screen dump lists the live ones.
using System.Collections.Generic;
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;
    void Awake() { go = gameObject; }
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
}

public class HUDText : MonoBehaviour
{
    public class Entry { public string text; public Color color; public float until; }
    public readonly List<Entry> entries = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        entries.Add(new Entry { text = obj.ToString(), color = c, until = Time.time + stayDuration + 1f });
    }

    void Update() => entries.RemoveAll(e => e.until < Time.time);
}
