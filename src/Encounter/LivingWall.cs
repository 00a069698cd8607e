/*
 * A wall that horizontal drags slide sideways. Each LateUpdate damps it back toward 0 while it is
 * within _Treshold and accelerates it outward once past that. Beyond _DisapearTreshold it switches
 * to a returning mode that accelerates it back to centre while drags are ignored. Crossing
 * _Treshold in either direction toggles WallIsActive and plays a sound, and all tuning values come
 * from the difficulty.
 */
using UnityEngine;
using UnityEngine.EventSystems;



namespace RallaLia.DiceBreaker.Encounter
{
	public class LivingWall : MonoBehaviour, IDragHandler
	{
		private int BLEND_HASH = Animator.StringToHash("Blend");
		private int HIT_HASH = Animator.StringToHash("HIT");
		public AudioClip CLIP_WALL_SWIPE ;

		public float _Dump = 10f;
		public float _Acceleration = 10f;
		public float _Treshold = 2.5f;
		public float _DisapearTreshold = 10f;
		public float _SwipeWidth = 30f;

		private Animator _animator;
		private int _direction = 1;

		/// <summary>
		/// Screen pixels per local unit; e.g. a width of 1080 with _SwipeWidth 30 gives 36 px per
		/// unit.
		/// </summary>
		private float _normalizedSwipeWidth;
		/// <summary>
		/// The last drag step in local units; RemoveWallUpdate reuses it as the starting outward
		/// speed.
		/// </summary>
		private float _normalizedDelta;

		private bool _returning;
		public bool WallIsActive = true;
		private Vector3 _localPosition;
		private float _absX;
		private float _speed;

		private void Awake()
		{
			BattleManager.Instance.InvokeAfterInitialization(GetConfiguration);
		}

		private void GetConfiguration()
		{
			_Dump = GameManager.Instance.GetLivingWall_Dump(BattleManager.Instance.Dificulty);
			_Acceleration = GameManager.Instance.GetLivingWall_Acceleration(BattleManager.Instance.Dificulty);
			_Treshold = GameManager.Instance.GetLivingWall_Treshold(BattleManager.Instance.Dificulty);
			_DisapearTreshold = GameManager.Instance.GetLivingWall_DisapearTreshold(BattleManager.Instance.Dificulty);
			_SwipeWidth = GameManager.Instance.GetLivingWall_SwipeWidth(BattleManager.Instance.Dificulty);

			_animator = GetComponent<Animator>();
			_normalizedSwipeWidth = Screen.width / _SwipeWidth;
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (!_returning)
			{
				Vector3 tempPosition = transform.localPosition;

				_normalizedDelta = eventData.delta.x / _normalizedSwipeWidth;
				tempPosition.x += _normalizedDelta;

				transform.localPosition = tempPosition;
			}
		}

		public void LateUpdate()
		{
			_localPosition = transform.localPosition;
			// The sign of x gives the direction, and exactly 0 counts as positive.
			_direction = _localPosition.x < 0 ? -1 : 1;
			var prevX = _absX;
			_absX = Mathf.Abs(_localPosition.x);

			if (_returning)
			{
				ReturnWallUpdate();
			}
			else
			{
				RemoveWallUpdate();
			}

			// Crossings compare last frame's final distance with this frame's updated distance, so
			// each crossing fires once.
			if (prevX < _Treshold && _Treshold <= _absX)
			{
				OnProtectionRemoved();
			}

			if (prevX > _Treshold && _Treshold >= _absX)
			{
				OnProtectionReturned();
			}
		}

		private void OnProtectionReturned()
		{
			WallIsActive = true;
			SoundManager.Instance.PlaySFX(CLIP_WALL_SWIPE);
		}

		private void OnProtectionRemoved()
		{
			WallIsActive = false;
			SoundManager.Instance.PlaySFX(CLIP_WALL_SWIPE);
		}

		private void ReturnWallUpdate()
		{
			if (_absX > 0)
			{
				// The return speed starts at 0 and grows each frame; reaching 0 snaps the wall to
				// centre and ends returning mode.
				_speed += _Acceleration * Time.deltaTime;
				_absX -= _speed * Time.deltaTime;
			}

			if (_absX <= 0)
			{
				_absX = 0;
				_returning = false;
			}

			_localPosition.x = _direction * _absX;
			transform.localPosition = _localPosition;
		}

		private void RemoveWallUpdate()
		{
			if (_absX < _Treshold)
			{
				// Inside the threshold, the wall drifts back toward centre by _Dump × deltaTime,
				// e.g. about 0.167 units per frame at _Dump 10 and 60 fps, and clamps at 0.
				_speed = _normalizedDelta;

				float dump = _Dump * Time.deltaTime;

				if (_absX > dump)
				{
					_absX -= dump;
				}
				else
				{
					_absX = 0;
				}
			}
			else
			{
				// Past the threshold, the wall accelerates outward from the seeded speed.
				_speed += _Acceleration * Time.deltaTime;
				_absX += _speed * Time.deltaTime;
			}

			_localPosition.x = _direction * _absX;
			// The animator's Blend receives the signed offset.
			_animator.SetFloat(BLEND_HASH, _localPosition.x);
			transform.localPosition = _localPosition;

			if (_absX > _DisapearTreshold)
			{
				// Past the disappear distance the blend resets and returning starts from zero
				// speed.
				_animator.SetFloat(BLEND_HASH, 0);
				_returning = true;
				_speed = 0;
			}
		}

		public void OnHit()
		{
			// The hit animation only plays while the wall is within 0.1 of centre.
			if (Mathf.Abs(transform.localPosition.x) < 0.1f)
			{
				_animator.SetTrigger(HIT_HASH);
			}
		}
	}
}
