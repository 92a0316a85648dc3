using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace HiAssetBundle
{
    /// <summary>
    /// Keeps the asset bundles downloaded into persistentDataPath/AssetBundles, one per name. A
    /// name with no bundle there gives null, so callers fall back to Resources.
    /// </summary>
    public class AssetBundleMgr
    {
        static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public static void Init()
        {
            foreach (AssetBundle bundle in bundles.Values)
            {
                bundle.Unload(false);
            }
            bundles.Clear();
        }

        public static AssetBundle GetAssetBundle(string name)
        {
            AssetBundle bundle;
            if (!bundles.TryGetValue(name, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(Path.Combine(Path.Combine(Application.persistentDataPath, "AssetBundles"), name));
                if (bundle != null)
                {
                    bundles[name] = bundle;
                }
            }
            return bundle;
        }
    }
}
