// Stand-in for UnityEngine.WWW (Unity engine): the internet is the folder StandIn.Settings.InternetFolder; https://HOST/PATH reads <folder>/HOST/PATH.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private readonly int _frame;
        private readonly string _error;
        private readonly byte[] _bytes = new byte[0];
        private readonly string _folder;
        private AssetBundle _assetBundle;

        public WWW(string url) : this(url, null, null)
        {
        }

        // A POST is accepted and answered with nothing: no server listens.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _frame = StandIn.Engine.frameCount;
            Uri uri = new Uri(url);
            string path = Path.Combine(StandIn.Settings.InternetFolder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            if (StandIn.Settings.Offline)
            {
                _error = "Cannot resolve destination host";
            }
            else if (postData != null)
            {
            }
            else if (File.Exists(path))
            {
                _bytes = File.ReadAllBytes(path);
            }
            else if (Directory.Exists(path))
            {
                _folder = path;
            }
            else
            {
                _error = "404 Not Found";
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            // hash is ignored and nothing is cached, so each call reads the folder again; Unity
            // reuses a cached bundle whose hash matches.
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        // A request completes in the frame after it was made.
        public bool isDone
        {
            get { return StandIn.Engine.frameCount > _frame; }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return isDone ? _error : null; }
        }

        public string text
        {
            get { return isDone ? Encoding.UTF8.GetString(_bytes) : ""; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (_assetBundle == null && isDone && _folder != null)
                {
                    _assetBundle = new AssetBundle(_folder);
                }
                return _assetBundle;
            }
        }

        /// <summary>
        /// Nothing is released or aborted here; Unity's Dispose also stops a pending request.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
