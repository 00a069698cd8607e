/*
 * An animated status icon. SetVisibility activates the icon and plays Show, or plays Hide and
 * deactivates the icon afterwards. Notify plays an attention animation. Busy is true while any of
 * these animations runs. A Notify that arrives while the icon is inactive is stored and replayed
 * from Update once the icon is active again.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(Animator))]
    public class PowerupIcon : VisualElement
    {
        /// <summary>
        /// Animator state hashes are computed once and shared by all icons.
        /// </summary>
        private static int HIDE_HASH = Animator.StringToHash("Hide");
        private static int SHOW_HASH = Animator.StringToHash("Show");
        private static int NOTIFY_HASH = Animator.StringToHash("Notify");

        public override bool StartAsDeactivated { get { return true; } }

        private Animator _animator;

        private bool _notifyLater;

        protected override void InitializeOnAwake()
        {
            _animator = GetComponent<Animator>();
        }

        public bool Busy
        {
            get;
            private set;
        }

        public bool SetVisibility(bool visible)
        {
            // When the icon's parent is inactive, nothing changes and the call reports no change.
            if(!gameObject.transform.parent.gameObject.activeSelf)
            {
                return false;
            }

            // Returns true only when the visibility actually flips. A request that matches the
            // current state returns false.
            if (visible != gameObject.activeSelf)
            {
                if (visible)
                {
                    // Moves the icon to the end of its parent's children, so the newly shown icon
                    // comes after the ones already visible.
                    transform.SetAsLastSibling();
                    Show(() =>
                    {
                        // The Animator is rebound if it is not initialized before the animation is
                        // played.
                        if(!_animator.isInitialized)
                        {
                            _animator.Rebind();
                        }

                        Busy = true;
                        StartCoroutine(AnimatorHelper.PlayFromBegining(_animator, SHOW_HASH, () => Busy = false));
                    });
                    

                }
                else
                {
                    if(!_animator.isInitialized)
                    {
                        _animator.Rebind();
                    }
                    Busy = true;
                    // Hide runs only after the hide animation finishes, so the icon stays active
                    // while it plays out.
                    StartCoroutine(AnimatorHelper.PlayFromBegining(_animator, HIDE_HASH, () => { Hide(); Busy = false; }));
                }

                return true;
            }

            return false;
        }

        public void Notify()
        {
            // Coroutines cannot start on an inactive GameObject, so the request is deferred.
            // Update runs only while the icon is active, so it replays the request then.
            if(!gameObject.activeInHierarchy)
            {
                _notifyLater = true;
                return;
            }

            if (!_animator.isInitialized)
            {
                _animator.Rebind();
            }

            Busy = true;
            StartCoroutine(AnimatorHelper.PlayFromBegining(_animator, NOTIFY_HASH, () => Busy = false));
        }

        public void Update()
        {
            if(_notifyLater)
            {
                Notify();
                _notifyLater = false;
            }
        }
    }
}
