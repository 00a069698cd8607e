// Stand-in for UnityEngine.Resources (Unity engine): text files from Resources/ next to the program, prefabs registered by the host, blank art.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(Object)StandIn.Engine.LoadPrefab(path);
            }
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string extension in new string[] { ".json", ".txt" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                    if (File.Exists(file))
                    {
                        return (T)(Object)new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
                    }
                }
                return null;
            }
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }

        // Nothing is held in memory apart from the managed objects themselves.
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.done = true;
            return operation;
        }
    }
}
