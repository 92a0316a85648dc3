using UnityEngine;

/// <summary>
/// Creates the Login object from its prefab once per run; Login marks itself with Login.isClone
/// when it starts and is kept across scenes.
/// </summary>
public class CheckCreateLogin : MonoBehaviour
{
    public GameObject LoginObj;

    void Start()
    {
        if (!KBEngine.Login.isClone)
        {
            Instantiate(LoginObj);
        }
    }
}
