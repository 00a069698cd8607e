// Stand-in for UnityEngine.Application (Unity engine): the phone's data folder, network, language and quitting, from StandIn.Settings.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static ThreadPriority backgroundLoadingPriority { get; set; }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(StandIn.Settings.PersistentDataPath);
                return StandIn.Settings.PersistentDataPath;
            }
        }

        public static string version
        {
            // A fixed value here; Unity returns the version set in the project's player settings.
            get { return "1.0"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return StandIn.Settings.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return StandIn.Settings.Language; }
        }

        public static void Quit()
        {
            StandIn.Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }
}
