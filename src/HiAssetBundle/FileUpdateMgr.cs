using System;

namespace HiAssetBundle
{
    /// <summary>
    /// Fetches updated asset bundles. This build names no update server, so an update finds
    /// nothing to fetch: progress goes to 1 and the callback runs at once.
    /// </summary>
    public class FileUpdateMgr
    {
        public float progress = 0f;

        public void StartUpdate(Action onFinish)
        {
            progress = 1f;
            onFinish();
        }
    }
}
