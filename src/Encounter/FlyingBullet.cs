/*
 * A pooled bullet that moves its child Bullet transform from its captured start toward
 * DestinationPosition. If tapped through its ProxyHitTarget before arriving, it loses its fire,
 * smokes, spins and falls. Otherwise, on arrival it calls OnHit with a point near the screen
 * centre. Both paths end by returning to the pool, and Cleanup resets speed, pose and visuals for
 * reuse.
 */
using UnityEngine;

using System;


namespace RallaLia.DiceBreaker.Encounter
{
public class FlyingBullet : MonoBehaviour, PoolObjectInstance<FlyingBullet>
{
	public float BaseSpeed;
	private float _speed;

	public GameObject Bullet;
	public GameObject BulletFire;
	public ParticleSystem Smoke;
	public ProxyHitTarget BulletHitTarget;
	private Animator _bulletAnimator;
	private Transform _bulletTransform;

	/// <summary>
	/// Interpolation factor from 0 to 1, advanced by speed × deltaTime; a speed of 1 arrives in
	/// about a second.
	/// </summary>
	private float _currentPosition;
	public Vector3 _startPosition;
	public Vector3 DestinationPosition;
	private Quaternion _startRotation;
	[NonSerialized]
	public Action<Vector2> OnHit;

	private Vector2 _hitPosition;
	private bool _alive = true;

	public void Awake()
	{
		BattleManager.Instance.InvokeAfterInitialization(GetConfiguration);
	}

	private void GetConfiguration()
	{
		BaseSpeed = GameManager.Instance.GetFlyingBullet_Speed(BattleManager.Instance.Dificulty);

		// Screen centre in pixels, used as the base of the reported hit point.
		_hitPosition = new Vector2 (Screen.width / 2, Screen.height / 2);
		_bulletAnimator = Bullet.GetComponent<Animator>();
		_bulletTransform = Bullet.GetComponent<Transform>();
		// The start pose is captured from the scene so Cleanup can restore it.
		_startPosition = _bulletTransform.localPosition;
		_startRotation = _bulletTransform.localRotation;

		BulletHitTarget.OnHit = OnPointerDown;
	}

	public void OnPointerDown(Vector2 position)
	{
		// Only the first tap counts; later taps on a falling bullet do nothing.
		if (_alive)
		{
			BattleFxManager.Instance.OnNormalHit(position);
			BulletFire.SetActive(false);
			Smoke.EnableEmission(true);
			_alive = false;
		}
	}

	public void Update()
	{
		if (_alive)
		{
			_currentPosition += Time.deltaTime * _speed;

			// Vector3.Lerp clamps the factor to [0, 1], so overshoot stays at the destination.
			_bulletTransform.localPosition = Vector3.Lerp(_startPosition, DestinationPosition, _currentPosition);

			if (_currentPosition > 0.99f)
			{
				// The random offset's radius is 5% of the centre's y; e.g. a screen 1080 px high
				// gives centre y 540 and a radius of 27 px.
				OnHit(_hitPosition + UnityEngine.Random.insideUnitCircle * 0.05f * _hitPosition.y);
				Pool.ReturnInstance(this);
			}
		}
		else
		{
			// Once shot, the bullet spins at 500°/s and falls 14 units/s in world space until it
			// drops below y = -20.
			_bulletTransform.Rotate(0f, 0f, Time.deltaTime * 500);
			Vector3 deadPosition = _bulletTransform.position;
			deadPosition.y -= Time.deltaTime * 14;
			_bulletTransform.position = deadPosition;

			if (deadPosition.y < -20)
			{
				Pool.ReturnInstance(this);
			}
		}
	}

	#region ObjectPool

	public ObjectPool<FlyingBullet> Pool { get; set; }

	public void Cleanup()
	{
		_alive = true;
		// Each reuse gets a speed within ±10% of BaseSpeed.
		_speed = BaseSpeed * UnityEngine.Random.Range(0.9f, 1.1f);

		_currentPosition = 0;
		transform.localRotation = Quaternion.Euler(0, 0, 0);
		_bulletTransform.localPosition = _startPosition;
		_bulletTransform.localRotation = _startRotation;
		BulletFire.SetActive(true);
		Smoke.EnableEmission(false);
		_bulletAnimator.Rebind();
	}

	#endregion
}
}
