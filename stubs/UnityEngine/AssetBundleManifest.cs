// Stand-in for UnityEngine.AssetBundleManifest (Unity engine): read from the plain text file AssetBundleManifest.txt of the manifest bundle,
// one line per bundle: "<bundle name> <hash of 32 hex digits>".
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, Hash128> _hashes = new Dictionary<string, Hash128>();

        internal AssetBundleManifest(string[] lines)
        {
            foreach (string line in lines)
            {
                string[] parts = line.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    _hashes[parts[0]] = Hash128.Parse(parts[1]);
                }
            }
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 hash;
            _hashes.TryGetValue(assetBundleName, out hash);
            return hash;
        }
    }
}
