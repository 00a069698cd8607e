/*
 * Common state for timed modifiers: the owner side, the item level and a turn counter that
 * subclasses set in their constructors. The counter drops only on the owner's turns. For example,
 * a duration of 2 makes Used true after two owner turns.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public abstract class ModifireBase
    {
        #region PROPERTIES

        public bool IsPlayer {
            get;
            private set;
        }

        public bool Used {
            get {
                // Used becomes true once the counter falls below 1, so a duration of 0 is used
                // from the start.
                return _duration < 1;
            }
        }

        public ItemLevel Level
        {
            get;
            private set;
        }

        #endregion

        protected int _duration;

        public ModifireBase(ItemLevel level, bool isPlayer)
        {
            Level = level;
            IsPlayer = isPlayer;
        }

        public virtual void OnNextTurn(bool isPlayer)
        {
            if (IsPlayer == isPlayer)
            {
                --_duration;
            }
        }
    }
}
