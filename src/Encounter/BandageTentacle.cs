/*
 * A single tentacle that the player must tap before it lands. PerformAttack triggers the attack
 * animation, makes the collider tappable, marks the tentacle Busy and starts a red tint flash. A
 * tap from the first pointer plays the hit effects and blocks it. OnPlayerHit disables the
 * collider and raises OnPlayerHitCallback. Busy stays true until OnBeginIdleState is called.
 * Update eases the tint toward its target on every frame.
 */
namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class BandageTentacle : MonoBehaviour, IPointerDownHandler, IEventSystemHandler
    {
        private Animator _animator;
        private Collider2D _collider;
        /// <summary>
        /// Tint target between 0 (white) and 1 (full _tintColor); _currentTintAmount moves toward
        /// it at _tintSpeed per second.
        /// </summary>
        private float _targetTintAmount;

        private MaterialPropertyBlock _materialProperties;
        private int _Tint_PropertyID;

        private SkinnedMeshRenderer[] _childRenderers;

        private Color _tintColor = new Color(1, 0.1f, 0.1f, 1);
        private float _tintSpeed = 10f;

        public AudioClip CLIP_BADAGE_HIT;
        /// <summary>
        /// The empty default delegate lets the callback be invoked without a null check;
        /// subscribers add to it with +=.
        /// </summary>
        public Action OnPlayerHitCallback = delegate
        {
        };

        [NonSerialized]
        public bool Busy;

        private float _currentTintAmount;

        private static int HIT_HASH = Animator.StringToHash("HIT");
        private static int ATTACK_HASH = Animator.StringToHash("ATTACK");

        /// <summary>
        /// Caches the components and the "_Color" property ID that every other method here relies
        /// on.
        /// </summary>
        public void Awake()
        {
            this._materialProperties = new MaterialPropertyBlock();
            this._Tint_PropertyID = Shader.PropertyToID("_Color");
            this._childRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
            this._animator = GetComponent<Animator>();
            this._collider = GetComponent<Collider2D>();
        }

        public void OnPlayerHit()
        {
            // The collider is disabled before the callback runs, so a tentacle that has already
            // hit can no longer be tapped.
            _collider.enabled = false;
            OnPlayerHitCallback();
        }

        public void OnBlocked()
        {
            _animator.SetTrigger(HIT_HASH);
            _collider.enabled = false;
            // Dropping the tint target makes the red flash fade back to white once the tentacle is
            // blocked.
            _targetTintAmount = 0;
            Busy = true;
        }

        public void PerformAttack()
        {
            _animator.SetTrigger(ATTACK_HASH);
            _collider.enabled = true;
            _targetTintAmount = 1;
            Busy = true;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Unity gives mouse buttons negative pointer IDs and the first touch ID 0, so any
            // mouse click or the first touch counts, while extra fingers are ignored.
            if (eventData.pointerId < 1)
            {
                // just one.
                Singleton<SoundManager>.Instance.PlaySFX(SingleSceneSingleton<BattleFxManager>.Instance.CLIP_HIT);
                SingleSceneSingleton<BattleFxManager>.Instance.OnNormalHit(eventData.position);
                OnBlocked();
            }
        }

        public void OnBeginIdleState()
        {
            _collider.enabled = false;
            _targetTintAmount = 0;
            Busy = false;
        }

        public void Update()
        {
            // The tint moves by _tintSpeed per second and is clamped at the target; at 10 a full
            // change from 0 to 1 takes 0.1 s.
            if (_currentTintAmount < _targetTintAmount) {
                _currentTintAmount = Mathf.Min(_currentTintAmount + Time.deltaTime * _tintSpeed, _targetTintAmount);
                SetShaderTint(Color.Lerp(Color.white, _tintColor, _currentTintAmount));
            } else if (_currentTintAmount > _targetTintAmount) {
                _currentTintAmount = Mathf.Max(_currentTintAmount - Time.deltaTime * _tintSpeed, _targetTintAmount);
                SetShaderTint(Color.Lerp(Color.white, _tintColor, _currentTintAmount));
            }

            // The clamps above land exactly on the target, so this equality holds. Once the tint
            // is fully red, the target drops to 0 so the color flashes and then fades back during
            // the attack.
            if (_currentTintAmount == _targetTintAmount && _targetTintAmount == 1)
            {
                _targetTintAmount = 0;
            }
        }

        /// <summary>
        /// One MaterialPropertyBlock is applied to every child renderer, which sets the color
        /// without creating per-renderer material instances.
        /// </summary>
        private void SetShaderTint(Color value)
        {
            this._materialProperties.SetColor(this._Tint_PropertyID, value);
            for (int i = 0; i < this._childRenderers.Length; i++)
            {
                _childRenderers[i].SetPropertyBlock(this._materialProperties);
            }
        }
    }
}
