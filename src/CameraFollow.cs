/*
 * Keeps the camera centred on headAll each frame and controls tk2d zoom, where ZoomFactor is 1 /
 * scale, so a larger scale shows more of the world. In royale mode, zoom follows the telescope
 * window set by setRoyaleTelescopeEndTime. In other modes, a two-second timer zooms out as the
 * player's body length grows.
 */
using UnityEngine;

public class CameraFollow: MonoBehaviour{
    public GameObject headAll;
    private float iOrigCameraZ = -10;

    private BodyManager playerBodyManager;
    public static CameraFollow _instance;
    public float fRoyaleTelescopeEndTime = 0;
    private int lastBodyLen = 0;


   
    // Use this for initialization
    void  Start (){
        iOrigCameraZ = this.transform.position.z;

        if (FightManager.mode == GameConfig.pveRoyaleMode ) {
            setRoyaleCameraScale(1);
        } else {
            this.InvokeRepeating("countTimeRepeat", 2.0f, 2.0f);
        }
    }


    /// <summary>
    /// Static, so the current royale scale is shared by every CameraFollow and survives scene
    /// reloads.
    /// </summary>
    private static float fRoyaleCameraScale = 1.0f;
    private static float fRoyaleMaxScale = 1.5f;
    private static float fRoyaleNormalScale = 1.0f;
    private static float fChangeTime = 1.0f;

    public void setRoyaleCameraScale(float fScale)
    {

        fRoyaleCameraScale = fScale;
        this.transform.GetComponent<tk2dCamera>().ZoomFactor = 1.0f / fRoyaleCameraScale;


    }

    public void setRoyaleTelescopeEndTime()
    {
        // Each call restarts the window at the current time plus Telescope.iContinueTime.
        fRoyaleTelescopeEndTime = Time.time + Telescope.iContinueTime;
    }

    private void countTimeRepeat()
    {
        float fScale = 1;

        if (headAll == null)
        {
            return;
        }
        if (playerBodyManager == null) playerBodyManager = headAll.transform.Find ("head").GetComponent<BodyManager>();
        int bodyLen = playerBodyManager.bodyLen;

        // Zoom changes only after 4% growth since the last applied length, so shrinking never
        // zooms back in; lastBodyLen starts at 0, so the first check passes.
        if (bodyLen < lastBodyLen*1.04f)
        {
            return ;
        }
        lastBodyLen = bodyLen;

        // Uses half the slope of BodyManager's growth factor: bodyLen 4000 gives 1.25 +
        // 2000/8000/2 = 1.375, a ZoomFactor of about 0.73. From 20000 on, the zoom is left as it
        // was.
        if (bodyLen < 2000)
        {
            fScale = 1.0f + bodyLen / 4000.0f/2;
        }
        else if (bodyLen < 6000)
        {
            fScale = 1.25f + (bodyLen - 2000) / 8000.0f/2;
        }
        else if (bodyLen < 20000)
        {
            fScale = 1.5f + (bodyLen - 6000) / 14000.0f/2;
        }
        else
        {
            return;
        }

        this.transform.GetComponent<tk2dCamera>().ZoomFactor = 1.0f / fScale;
    }

    // Update is called once per frame
    void  Update (){
        if (headAll == null)
        {
            return;
        }

        this.transform.position = new Vector3(headAll.transform.position.x, headAll.transform.position.y, -100);


        if (FightManager.mode == GameConfig.pveRoyaleMode)
        {
            if (Time.time <= fRoyaleTelescopeEndTime)
            {
                if (fRoyaleCameraScale >= fRoyaleMaxScale)
                {
                    return;
                }
                // The scale moves by (1.5 - 1.0) / fChangeTime per second, so a full ramp in or
                // out takes fChangeTime seconds and is clamped at each end.
                fRoyaleCameraScale += (fRoyaleMaxScale - fRoyaleNormalScale) / fChangeTime * Time.deltaTime;
                fRoyaleCameraScale = fRoyaleCameraScale > fRoyaleMaxScale ? fRoyaleMaxScale : fRoyaleCameraScale;
                this.setRoyaleCameraScale(fRoyaleCameraScale);
            }
            else
            {
                if (fRoyaleCameraScale <= fRoyaleNormalScale)
                {
                    return;
                }
                fRoyaleCameraScale -= (fRoyaleMaxScale - fRoyaleNormalScale) / fChangeTime * Time.deltaTime;
                fRoyaleCameraScale = fRoyaleCameraScale < fRoyaleNormalScale ? fRoyaleNormalScale : fRoyaleCameraScale;
                this.setRoyaleCameraScale(fRoyaleCameraScale);
            }
        }
    }

    void Awake(){
        _instance = this;
    }

}
