/*
 * A pooled skull that moves itself from StartPosition to DestinationPosition and calls OnHit near
 * screen centre if it arrives. Each tap swaps its sprite and shows a hit effect. The
 * HitsToDeath-th tap plays a death animation, sets the shader "_EffectAmount" to 1 on all child
 * mesh renderers, and makes it spin and fall until it is returned. Cleanup restores sprites,
 * shader value, speed and counters for reuse.
 */
using UnityEngine;

using System;


using UnityEngine.EventSystems;

namespace RallaLia.DiceBreaker.Encounter
{
public class FlyingSkull : MonoBehaviour, IPointerDownHandler, PoolObjectInstance<FlyingSkull>
{
	public float BaseSpeed;
	public int HitsToDeath = 1;
	private float _speed;

	public GameObject FirstSprite; 
	public GameObject SecondSprite;
	private Animator _animator;
	private int _hitsCounter;
	private static int DEATH_HASH = Animator.StringToHash ("DEATH");

	private float _currentPosition;
	public Vector3 StartPosition;
	public Vector3 DestinationPosition;
	[NonSerialized]
	public Action<Vector2> OnHit;

	private Vector2 _hitPosition;

	private bool _alive = true;
	private MeshRenderer[] _childRenderers;

	/// <summary>
	/// A property block sets the shader value per renderer without changing the shared material.
	/// </summary>
	private MaterialPropertyBlock _materialProperties = new MaterialPropertyBlock();
	private int _EffectAmount_PropertyID = Shader.PropertyToID("_EffectAmount");

	public void Awake()
	{
		_childRenderers = GetComponentsInChildren<MeshRenderer>();
		_hitPosition = new Vector2 (Screen.width / 2, Screen.height / 2);
		_animator = GetComponent<Animator> ();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (_alive)
		{
			// Sprites swap on every tap, starting from the first.
			FirstSprite.SetActive(false);
			SecondSprite.SetActive(true);
			BattleFxManager.Instance.OnNormalHit(eventData.position);

			// Equality fires exactly on the HitsToDeath-th tap; e.g. with 3 the first two taps
			// only swap sprites and the third kills. After that _alive is false, so the counter
			// stops.
			if (++_hitsCounter == HitsToDeath) {
				AnimatorHelper.PlayFromBegining (_animator, DEATH_HASH);
				SetShaderEffectAmount(1.0f);
				_alive = false;
			}
		}
	}

	public void Update()
	{
		if (_alive)
		{
			_currentPosition += Time.deltaTime * _speed;

			transform.position = Vector3.Lerp(StartPosition, DestinationPosition, _currentPosition);

			// Lerp clamps the factor, and arrival is taken as just under 1; e.g. a speed of 2
			// arrives in about 0.5 s.
			if (_currentPosition > 0.99f)
			{
				OnHit(_hitPosition + UnityEngine.Random.insideUnitCircle * 0.05f * _hitPosition.y);
				Pool.ReturnInstance(this);
			}
		}
		else
		{
			// A dead skull spins at 100°/s and falls 5 units/s until below y = -10.
			transform.Rotate(0f, 0f, Time.deltaTime * 100);
			Vector3 deadPosition = transform.position;
			deadPosition.y -= Time.deltaTime * 5;
			transform.position = deadPosition;

			if (deadPosition.y < -10)
			{
				Pool.ReturnInstance(this);
			}
		}
	}

	private void SetShaderEffectAmount(float value)
	{
		// The same value goes to every child renderer collected in Awake.
		_materialProperties.SetFloat(_EffectAmount_PropertyID, value);

		for (int i = 0; i < _childRenderers.Length; i++)
		{
			_childRenderers[i].SetPropertyBlock(_materialProperties);
		}
	}

	#region ObjectPool

	public ObjectPool<FlyingSkull> Pool { get; set; }

	public void Cleanup()
	{
		FirstSprite.SetActive(true);
		SecondSprite.SetActive(false);
		SetShaderEffectAmount(0f);
		// Each reuse gets a speed within ±10% of BaseSpeed.
		_speed = BaseSpeed * UnityEngine.Random.Range(0.9f, 1.1f);
		_alive = true;
		_hitsCounter = 0;
		_currentPosition = 0;
		transform.localRotation = Quaternion.Euler(0, 0, 0);
		GetComponent<Animator>().Rebind();
	}

	#endregion
}
}
