using UnityEngine;

/// <summary>
/// Loads the game's scenes by name. It lives in the first scene and is kept across scenes;
/// instance stays null until that object wakes, so callers check getInstance() for null.
/// </summary>
public class ResourceMgr : MonoBehaviour
{
    public static ResourceMgr instance;

    public static ResourceMgr getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
}
