/*
 * Gives an object floating damage text: Start spawns the HUD prefab under HUDRoot.go with a
 * UIFollowTarget that tracks the target, and showSubHP prints a red minus value.
 */
using System;
using UnityEngine;

public class UseHUD : MonoBehaviour
{
    public Transform m_target;

    public GameObject m_hudTextPrefab;

    private HUDText m_hudText;

    public UseHUD()
    {
    }

    private void Start()
    {
        // Without a HUD root, the component removes itself.
        if (HUDRoot.go == null)
        {
            UnityEngine.Object.Destroy(this);
            return;
        }
        if (this.m_target == null)
        {
            this.m_target = base.transform;
        }
        // Without a prefab, m_hudText stays null, so showSubHP does nothing.
        if (this.m_hudTextPrefab == null)
        {
            return;
        }
        GameObject gameObject = NGUITools.AddChild(HUDRoot.go, this.m_hudTextPrefab);
        this.m_hudText = gameObject.GetComponent<HUDText>();
        UIFollowTarget uIFollowTarget = gameObject.AddComponent<UIFollowTarget>();
        uIFollowTarget.target = this.m_target;
    }

    public void showSubHP(int iSubHp)
    {
        if (this.m_hudText == null)
        {
            return;
        }
        this.m_hudText.Add("-" + iSubHp.ToString(), Color.red, 1f);
    }
}
