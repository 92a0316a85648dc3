/*
 * Test class with a delegate field and a default string action that logs its argument.
 */
using UnityEngine;

/// <summary>
/// 测试lua调用C#。
/// </summary>
public class CSModelTest
{
    public delegate void SelfVoidDelegate(GameObject go);

    public SelfVoidDelegate onClick;

    public System.Action<string> TestDelegate = delegate (string param)
    {
        Debug.Log("TestDelegate in c#:" + param);
    };

    private void OnClick()
    {
        Debug.Log("测试");
    }
}
