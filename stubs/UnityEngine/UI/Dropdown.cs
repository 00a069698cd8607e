// Stand-in for UnityEngine.UI.Dropdown (Unity UI): the index of the chosen option; a change raises onValueChanged (the options' texts are the scene's, not kept here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        private int _value;
        private DropdownEvent _onValueChanged = new DropdownEvent();

        public DropdownEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        public int value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    _onValueChanged.Invoke(value);
                }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }
    }
}
