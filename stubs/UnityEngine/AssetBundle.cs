// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle here is a folder of files; LoadAsset(name) reads the file <name>.<any extension>:
// TextAsset for text, AssetBundleManifest for the manifest (see AssetBundleManifest.cs), a blank Sprite for an image.
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private readonly string _folder;

        internal AssetBundle(string folder)
        {
            _folder = folder;
            name = Path.GetFileName(folder);
            StandIn.Engine.LastLoadedBundle = folder;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle(path);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            string[] files = Directory.GetFiles(_folder, name + ".*");
            if (destroyed || files.Length == 0)
            {
                return null;
            }
            Object asset;
            if (typeof(T) == typeof(AssetBundleManifest))
            {
                asset = new AssetBundleManifest(File.ReadAllLines(files[0]));
            }
            else if (typeof(T) == typeof(TextAsset))
            {
                asset = new TextAsset(name, File.ReadAllText(files[0]));
            }
            else if (typeof(T) == typeof(Sprite))
            {
                asset = new Sprite();
            }
            else
            {
                return null;
            }
            asset.name = name;
            return (T)asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }
}
