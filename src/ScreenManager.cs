/*
 * On Awake, forces portrait orientation in the SnakeVsBlock scene and landscape orientation in
 * every other scene.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public ScreenManager()
    {
    }

    private void Awake()
    {
        if (Application.loadedLevelName == "SnakeVsBlock")
        {
            Screen.orientation = ScreenOrientation.Portrait;
        }
        else
        {
            Screen.orientation = ScreenOrientation.Landscape;
        }
    }
}
