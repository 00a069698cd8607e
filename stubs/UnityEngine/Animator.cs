// Stand-in for UnityEngine.Animator (Unity engine): parameters and played states. There are no clips: a played state runs for half a second of
// game time, and no animation events fire, except in the states that the host declares as their clips would run (StandIn.Engine.DeclareState).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private const float StateLength = 0.5f;

        [Serializable]
        internal class DeclaredState
        {
            public int trigger;
            public float length;
            public string animationEvent;
            public float eventTime;
        }

        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private int _state;
        private float _stateStart;
        private List<DeclaredState> _declared = new List<DeclaredState>();
        private DeclaredState _running;
        private bool _eventSent;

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
            Enter(0);
        }

        public void SetTrigger(int id)
        {
            _parameters[id] = true;
            Enter(id);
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
            _running = null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state, (Time.time - _stateStart) / (_running != null ? _running.length : StateLength));
        }

        // No transitions here, so there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(0, 0f);
        }

        internal void Declare(int trigger, float length, string animationEvent, float eventTime)
        {
            DeclaredState state = new DeclaredState();
            state.trigger = trigger;
            state.length = length;
            state.animationEvent = animationEvent;
            state.eventTime = eventTime;
            _declared.Add(state);
        }

        // Starts the declared state of that trigger (0: the default state), if there is one.
        private void Enter(int trigger)
        {
            DeclaredState state = _declared.Find(delegate (DeclaredState s) { return s.trigger == trigger; });
            if (state != null)
            {
                _state = trigger;
                _stateStart = Time.time;
                _running = state;
                _eventSent = false;
            }
        }

        private void OnEnable()
        {
            Enter(0);
        }

        private void Update()
        {
            if (_running == null)
            {
                return;
            }
            DeclaredState running = _running;
            if (!_eventSent && running.animationEvent != null && Time.time - _stateStart >= running.eventTime)
            {
                _eventSent = true;
                StandIn.Engine.SendToObject(gameObject, running.animationEvent);
            }
            if (_running == running && Time.time - _stateStart >= running.length)
            {
                _running = null;
                if (running.trigger != 0)
                {
                    Enter(0);
                }
            }
        }
    }
}
