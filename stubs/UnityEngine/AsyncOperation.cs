// Stand-in for UnityEngine.AsyncOperation (Unity engine): a scene load (or asset unload) that finishes in a later frame.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal LoadSceneMode mode;
        internal int frame;
        internal bool done;

        public bool allowSceneActivation { get; set; }

        public bool isDone
        {
            get { return done; }
        }
    }
}
