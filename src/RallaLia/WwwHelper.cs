using System;
using System.Collections;
using UnityEngine;

namespace RallaLia
{
    public static class WwwHelper
    {
        public static IEnumerator DownloadAndCacheAssetBundle(string bundleName, Action<AssetBundle> onDone, bool unloadBundle, Action<float> onProgress = null, Action<string> onError = null)
        {
            string prefId = "HASH_" + bundleName;
            string url = "https://cdn.example/assets/";

            using (WWW www = new WWW(url + "AssetBundles"))
            {
                // The hash saved by an earlier run, or null when there is none. It lets the load
                // go ahead when the manifest cannot be fetched.
                string hashString = PlayerPrefs.GetString(prefId, null);
                while (!www.isDone)
                {
                    yield return null;
                }

                if (!www.isDone && hashString == null)
                {
                    if (onError != null)
                    {
                        onError("Time out!");
                    }


                    yield break;
                }

                // On a manifest error with a saved hash, execution falls through and uses the
                // saved hash.
                if (!string.IsNullOrEmpty(www.error))
                {
                    if (hashString == null)
                    {
                        if (onError != null)
                        {
                            onError(www.error);
                        }

                        yield break;
                    }
                }
                else
                {
                    AssetBundleManifest manifest = www.assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                    Hash128 hash = manifest.GetAssetBundleHash(bundleName);
                    hashString = hash.ToString();
                    PlayerPrefs.SetString(prefId, hashString);

                    yield return null;

                    // Unload(false) frees the manifest bundle but keeps the manifest object
                    // already loaded from it.
                    www.assetBundle.Unload(false);
                }
            }

            Hash128 bundleHash;

            try
            {
                // The hash is read back from PlayerPrefs, so both the fresh and the saved path
                // parse the same string. Any parse exception is reported through onError and ends
                // the coroutine.
                bundleHash = Hash128.Parse(PlayerPrefs.GetString(prefId, null));
            }
            catch (Exception e)
            {
                if (onError != null)
                {
                    onError(e.Message);
                }

                yield break;
            }

            // Waits for the cache system to be ready before asking it for a cached bundle.
            while (!Caching.ready)
            {
                yield return null;
            }

            // The hash acts as the version: a matching hash is served from the cache, and a new
            // hash downloads the bundle again.
            using (WWW www = WWW.LoadFromCacheOrDownload(url + bundleName, bundleHash))
            {
                while (!www.isDone)
                {
                    if (onProgress != null)
                    {
                        onProgress(www.progress);
                    }

                    yield return null;
                }

                if (!string.IsNullOrEmpty(www.error))
                {
                    if (onError != null)
                    {
                        onError(www.error);
                    }

                    yield break;
                }

                if (onProgress != null)
                {
                    // The loop stops once isDone is true, so completion is reported here.
                    onProgress(1f);
                }

                onDone(www.assetBundle);
                
                // The bundle is unloaded one frame after onDone, so onDone must load what it needs
                // right away. Unload(false) keeps objects already loaded.
                if (unloadBundle)
                {
                    yield return null;

                    www.assetBundle.Unload(false);
                }
            }
        }
    }
}
