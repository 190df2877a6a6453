/*
 * Stand-in for the AssetBundleManager package. There is no bundle manifest server here, so
 * Initialize and LoadLevelAsync give no request (their callers log that).
 */
using System.Collections;

namespace AssetBundles
{
    public class AssetBundleManager
    {
        public static void SetSourceAssetBundleURL(string url) { }

        public static IEnumerator Initialize() => null;

        public static IEnumerator LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive) => null;
    }
}
