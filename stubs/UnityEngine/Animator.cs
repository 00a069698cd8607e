// Stand-in for UnityEngine.Animator (Unity engine): parameters and played states; there are no clips, so a played state runs for half a second of game time and no animation events fire.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private const float StateLength = 0.5f;

        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private int _state;
        private float _stateStart;

        public bool isInitialized
        {
            get { return isActiveAndEnabled; }
        }

        // FNV-1a: the same number for the same name.
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return (int)hash;
        }

        public void Rebind()
        {
            _parameters.Clear();
            _state = 0;
        }

        public void SetTrigger(int id)
        {
            _parameters[id] = true;
        }

        public void SetBool(int id, bool value)
        {
            _parameters[id] = value;
        }

        public void SetFloat(int id, float value)
        {
            _parameters[id] = value;
        }

        public void Play(string stateName)
        {
            Play(StringToHash(stateName), -1, 0f);
        }

        // One layer here: layer -1 and 0 are the same.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            _state = stateNameHash;
            _stateStart = Time.time - normalizedTime * StateLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state, (Time.time - _stateStart) / StateLength);
        }

        // No transitions here, so there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(0, 0f);
        }
    }
}
