// Stand-in for the KBEngine client plugin's KBEMain, the MonoBehaviour that runs the client (base of clientapp).
using KBEngine;
using UnityEngine;

public class KBEMain : MonoBehaviour
{
    public string ip = "127.0.0.1";
    public int port = 20013;

    void Awake() { DontDestroyOnLoad(transform.gameObject); }

    void Start()
    {
        if (KBEngineApp.app != null) KBEngineApp.app.destroy();
        new KBEngineApp(new KBEngineArgs { ip = ip, port = port });
    }

    void FixedUpdate()
    {
        if (KBEngineApp.app != null) KBEngineApp.app.process();
        KBEngine.Event.processOutEvents();
    }

    void OnDestroy() { if (KBEngineApp.app != null) KBEngineApp.app.destroy(); }
}
