/*
 * Base for the dice-throw animations. Initialize places one skin in each of _diceSlots, with the
 * subclass choosing the prefab per slot. Show rebinds the Animator so the throw replays from the
 * start each time. Starts deactivated.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(Animator))]
    public abstract class DiceThrowAnimationBase : VisualElement
    {
        protected Animator _animator;
        [SerializeField]
        protected Transform[] _diceSlots;

        override public bool StartAsDeactivated
        {
            get { return true; }
        }

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();
            _animator = GetComponent<Animator>();
        }

        public override void Initialize()
        {
            base.Initialize();

            for( int i = 0; i < _diceSlots.Length; i++ )
            {
                GameObject dicePrefab = GetDicePrefabAtIndex(i);
                GameObject diceSkin = Instantiate(dicePrefab);
                // Layer 8 is set on the skin's root object only; its children keep their own
                // layers.
                diceSkin.layer = 8;
                // worldPositionStays false puts the skin at the slot's local origin.
                diceSkin.transform.SetParent(_diceSlots[i], false);
            }
        }

        override public void Show(System.Action callback = null)
        {
            base.Show(callback);
            _animator.Rebind();
        }

        /// <summary>
        /// Must return a prefab for every index of _diceSlots.
        /// </summary>
        protected abstract GameObject GetDicePrefabAtIndex(int i);
    }
}
