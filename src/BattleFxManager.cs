/*
 * Spawns the battle's visual and sound feedback: damage and status text, hit sparks, lightning
 * flashes, heal, poison and super attack effects, coin and pants particles, and camera shake.
 * Initialize must run before any effect call, because it builds one object pool per effect prefab
 * and looks up the shaker on the main camera. Each effect has a screen-space overload that
 * converts to a world point through Camera.main and a world-space overload that sets the depth to
 * HitEffectsDepthZ, takes a pooled instance, places it and activates it. Hit handlers also fire
 * focus lines and raise a shared shake intensity, which Update decays every frame.
 */
using System;
using UnityEngine;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Encounter;

namespace RallaLia.DiceBreaker
{
    public class BattleFxManager : SingleSceneSingleton<BattleFxManager>
    {
        /// <summary>
        /// CLIP_COIN is played here by EmitCoin. Other code reads the other single clips from this
        /// instance; the defense animation state plays CLIP_DEFEENSE_MESSAGE.
        /// </summary>
        public AudioClip CLIP_ATTACK_MESSAGE;
        public AudioClip CLIP_DEFEENSE_MESSAGE;
        public AudioClip CLIP_DICE_THROW;
        public AudioClip CLIP_DICE_FALL;
        public AudioClip CLIP_STATUS_ALERT;
        public AudioClip CLIP_ENERGY_AURA;
        public AudioClip CLIP_KO;
        public AudioClip CLIP_COIN;

        public AudioClip[] CLIP_HIT;
        public AudioClip[] CLIP_HIT_DEFENDED;
        public AudioClip[] CLIP_CRITICAL_HIT;
        public AudioClip[] CLIP_SUPER_CRITICAL_HIT;

        /// <summary>
        /// Both emitters put out exactly one particle per EmitCoin or EmitPants call.
        /// </summary>
        public ParticleSystem CoinEmiter;
        public ParticleSystem PantsuEmiter;
        /// <summary>
        /// Fired by OnNormalHit, OnBlockedHit, OnCriticalHit and OnSuperCriticalHit.
        /// </summary>
        public FocusLinesEffect FocusLinesEffect;

        /// <summary>
        /// Initialize feeds the prefabs below into the pools. The death prefab is the exception:
        /// OnDeath instantiates a fresh copy on every call.
        /// </summary>
        [SerializeField]
        private GameObject _deathEffectPrefab;
        [SerializeField]
        private GameObject _damageTextEffectPrefab;
        [SerializeField]
        private GameObject _criticalTextEffectPrefab;
        [SerializeField]
        private GameObject _superCriticalTextEffectPrefab;
        [SerializeField]
        private GameObject _defendedTextEffectPrefab;
        [SerializeField]
        private GameObject _hitNormalAnimationPrefab;
        [SerializeField]
        private GameObject _hitBlockedAnimationPrefab;
        [SerializeField]
        private GameObject _hitCriticalAnimationPrefab;
        [SerializeField]
        private GameObject _hitSuperCriticalAnimationPrefab;
        [SerializeField]
        private GameObject _hitLightingPrefabA;
        [SerializeField]
        private GameObject _hitLightingPrefabB;
        [SerializeField]
        private GameObject _hitLightingPrefabC;
        [SerializeField]
        private GameObject _healEffectPrefab;
        /// <summary>
        /// This field is not serialized, so code must assign it before Initialize runs. Initialize
        /// passes whatever value it holds at that moment to the super attack pool.
        /// </summary>
        [NonSerialized]
        public GameObject SuperAttackEffectPrefab;
        [SerializeField]
        private GameObject _poisonEffectPrefab;

        /// <summary>
        /// Every pool stays null until Initialize runs, so calling a Show or On method before that
        /// throws.
        /// </summary>
        private ObjectPool<DamageTextEffect> _damageTextPool;
        private ObjectPool<DamageTextEffect> _criticalTextPool;
        private ObjectPool<DamageTextEffect> _superCriticalTextPool;
        private ObjectPool<DamageTextEffect> _defendedTextPool;
        private ObjectPool<HitEffect> _hitLightingPoolA;
        private ObjectPool<HitEffect> _hitLightingPoolB;
        private ObjectPool<HitEffect> _hitLightingPoolC;
        private ObjectPool<HitEffect> _normalHitPool;
        private ObjectPool<HitEffect> _blockedHitPool;
        private ObjectPool<HitEffect> _criticalHitPool;
        private ObjectPool<HitEffect> _superCriticalHitPool;
        private ObjectPool<HealEffect> _healEffectPool;
        private ObjectPool<SuperAttackEffect> _superAttackEffectPool;
        private ObjectPool<PoisonEffect> _poisonEffectPool;
        
        /// <summary>
        /// Each world-space overload overwrites z with this value, so the z of the caller's
        /// position is ignored.
        /// </summary>
        public float HitEffectsDepthZ = -1.0f;
        /// <summary>
        /// The camera's ShakeIt component. Its Intensity is shared state: ShakeCamera, AuraEffect
        /// and SuperAttackEffect raise it, and Update lowers it.
        /// </summary>
        private ShakeIt _cameraShaker;
        /// <summary>
        /// Units of intensity removed per second. A full 1.0 shake decays to zero in about 0.25 s,
        /// and a 0.5 shake in about 0.125 s.
        /// </summary>
        private float _cameraShakeDumping = 4.0f;

        /// <summary>
        /// Calling this a second time builds new pools and drops the old ones.
        /// </summary>
        public void Initialize()
        {
            _cameraShaker = SingleSceneSingleton<MainCamera>.Instance.gameObject.GetComponent<ShakeIt>();
            // Text and hit pools are created with 20, lightning pools with 10, and the heal, super
            // attack and poison pools with 2.
            _damageTextPool = new ObjectPool<DamageTextEffect>(_damageTextEffectPrefab, 20, null, null);
            _criticalTextPool = new ObjectPool<DamageTextEffect>(_criticalTextEffectPrefab, 20, null, null);
            _superCriticalTextPool = new ObjectPool<DamageTextEffect>(_superCriticalTextEffectPrefab, 20, null, null);
            _defendedTextPool = new ObjectPool<DamageTextEffect>(_defendedTextEffectPrefab, 20, null, null);
            _hitLightingPoolA = new ObjectPool<HitEffect>(_hitLightingPrefabA, 10, null, null);
            _hitLightingPoolB = new ObjectPool<HitEffect>(_hitLightingPrefabB, 10, null, null);
            _hitLightingPoolC = new ObjectPool<HitEffect>(_hitLightingPrefabC, 10, null, null);
            _normalHitPool = new ObjectPool<HitEffect>(_hitNormalAnimationPrefab, 20, null, null);
            _blockedHitPool = new ObjectPool<HitEffect>(_hitBlockedAnimationPrefab, 20, null, null);
            _criticalHitPool = new ObjectPool<HitEffect>(_hitCriticalAnimationPrefab, 20, null, null);
            _superCriticalHitPool = new ObjectPool<HitEffect>(_hitSuperCriticalAnimationPrefab, 20, null, null);
            _healEffectPool = new ObjectPool<HealEffect>(_healEffectPrefab, 2, null, null);
            _superAttackEffectPool = new ObjectPool<SuperAttackEffect>(SuperAttackEffectPrefab, 2, null, null);
            _poisonEffectPool = new ObjectPool<PoisonEffect>(_poisonEffectPrefab, 2, null, null);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void ShowDamage(Vector2 screenPosition, float value)
        {
            // The screen point is given z = 0, and the world overload then replaces the z with
            // HitEffectsDepthZ.
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            ShowDamage(position, value);
        }

        public void ShowDamage(Vector3 position, float value)
        {
            position.z = HitEffectsDepthZ;

            var damageText = _damageTextPool.GetInstance();
            // The value is rounded up before display. For example, 12.1 shows as "13" and 12.0
            // shows as "12".
            damageText.Text = Mathf.CeilToInt(value).ToString();
            damageText.transform.position = position;
            damageText.gameObject.SetActive(true);
        }

        /// <summary>
        /// Unlike the world-space overload, this one also spawns a random lightning flash at the
        /// same point.
        /// </summary>
        public void ShowCritical(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            ShowRandomHitLighting(position);
            ShowCritical(position);
        }

        public void ShowCritical(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var damageText = _criticalTextPool.GetInstance();
            damageText.transform.position = position;
            damageText.gameObject.SetActive(true);
        }

        /// <summary>
        /// Like ShowCritical, only this screen-space entry adds a lightning flash.
        /// </summary>
        public void ShowSuperCritical(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            ShowRandomHitLighting(position);
            ShowSuperCritical(position);
        }

        public void ShowSuperCritical(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var damageText = _superCriticalTextPool.GetInstance();
            damageText.transform.position = position;
            damageText.gameObject.SetActive(true);
        }

        public void ShowRandomHitLighting(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            ShowRandomHitLighting(position);
        }

        public void ShowRandomHitLighting(Vector3 position)
        {
            // Integer Random.Range excludes the upper bound, so the result is 0, 1 or 2, each
            // about one time in three.
            int variant = UnityEngine.Random.Range(0, 3);

            if (variant == 0)
                ShowHitLightingA(position);
            else if (variant == 1)
                ShowHitLightingB(position);
            else
                ShowHitLightingC(position);
        }

        public void ShowHitLightingA(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var effect = _hitLightingPoolA.GetInstance();
            effect.transform.position = position;
            // Rotate adds a 0 to 359 degree turn to whatever rotation the pooled instance already
            // carries. It does not set an absolute angle.
            effect.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
            effect.gameObject.SetActive(true);
        }

        public void ShowHitLightingB(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var effect = _hitLightingPoolB.GetInstance();
            effect.transform.position = position;
            effect.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
            effect.gameObject.SetActive(true);
        }

        public void ShowHitLightingC(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var effect = _hitLightingPoolC.GetInstance();
            effect.transform.position = position;
            effect.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
            effect.gameObject.SetActive(true);
        }

        public void ShowDefended(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            ShowDefended(position);
        }

        public void ShowDefended(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var defendedText = _defendedTextPool.GetInstance();
            defendedText.transform.position = position;
            defendedText.gameObject.SetActive(true);
        }

        public void OnSuperCriticalHit(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            OnSuperCriticalHit(position);
        }

        /// <summary>
        /// This is the strongest hit: a random-angle spark, focus lines and a full 1.0 shake.
        /// </summary>
        public void OnSuperCriticalHit(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var hitEffecObject = _superCriticalHitPool.GetInstance();
            hitEffecObject.transform.position = position;
            hitEffecObject.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
            hitEffecObject.gameObject.SetActive(true);

            FocusLinesEffect.EmitOnHit();
            // ShakeCamera keeps the larger value, so this never weakens a stronger shake that is
            // already running.
            ShakeCamera(1.0f);
        }

        public void OnCriticalHit(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            OnCriticalHit(position);
        }

        public void OnCriticalHit(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var hitEffecObject = _criticalHitPool.GetInstance();
            hitEffecObject.transform.position = position;
            hitEffecObject.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
            hitEffecObject.gameObject.SetActive(true);

            FocusLinesEffect.EmitOnHit();
            // Half the super critical strength.
            ShakeCamera(0.5f);
        }

        public void OnNormalHit(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            OnNormalHit(position);
        }

        /// <summary>
        /// Normal hits get focus lines but do not shake the camera.
        /// </summary>
        public void OnNormalHit(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var hitEffecObject = _normalHitPool.GetInstance();
            hitEffecObject.transform.position = position;
            hitEffecObject.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
            hitEffecObject.gameObject.SetActive(true);

            FocusLinesEffect.EmitOnHit();
        }

        public void OnBlockedHit(Vector2 screenPosition)
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y));
            OnBlockedHit(position);
        }

        /// <summary>
        /// Blocked hits do not get the random rotation or the camera shake that the other hit kinds
        /// use.
        /// </summary>
        public void OnBlockedHit(Vector3 position)
        {
            position.z = HitEffectsDepthZ;

            var hitEffecObject = _blockedHitPool.GetInstance();
            hitEffecObject.transform.position = position;
            hitEffecObject.gameObject.SetActive(true);

            FocusLinesEffect.EmitOnHit();
        }

        /// <summary>
        /// OnHeal, OnSuperAttack and OnPoison take no position. The pooled instance is activated
        /// wherever its transform already is.
        /// </summary>
        public void OnHeal()
        {
            var healParticleSystem = _healEffectPool.GetInstance();
            healParticleSystem.gameObject.SetActive(true);
        }

        public void OnSuperAttack()
        {
            var superAttackEffect = _superAttackEffectPool.GetInstance();
            superAttackEffect.gameObject.SetActive(true);
        }

        public void OnPoison()
        {
            var poisonEffect = _poisonEffectPool.GetInstance();
            poisonEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// This call does not use a pool. Each call adds a new object, shakes the camera at 1.0 and
        /// then activates the copy.
        /// </summary>
        public void OnDeath()
        {
            var instance = UnityEngine.Object.Instantiate<GameObject>(_deathEffectPrefab);
            ShakeCamera(1.0f);
            instance.SetActive(true);
        }

        public void EmitCoin()
        {
            Singleton<SoundManager>.Instance.PlaySFX(CLIP_COIN);
            CoinEmiter.Emit(1);
        }

        public void EmitPants()
        {
            PantsuEmiter.Emit(1);
        }
        
        /// <summary>
        /// Takes the maximum, so requests never lower a running shake. If the current intensity is
        /// 0.3, a request of 0.5 sets it to 0.5, and a later request of 0.2 leaves it at 0.5.
        /// </summary>
        public void ShakeCamera(float shakeIntensity)
        {
            _cameraShaker.Intensity = Mathf.Max(_cameraShaker.Intensity, shakeIntensity);
        }

        public void Update()
        {
            // This uses Unity's object truth test, so it is false before Initialize and after the
            // camera component is destroyed.
            if (_cameraShaker)
            {
                // The subtraction can take the intensity slightly below zero for one frame. The
                // next frame then pins it to exactly 0.
                if (_cameraShaker.Intensity > 0.0f)
                    _cameraShaker.Intensity -= Time.deltaTime * _cameraShakeDumping;
                else
                    _cameraShaker.Intensity = 0.0f;
            }
        }
    }
}
