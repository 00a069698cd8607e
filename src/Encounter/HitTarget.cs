/*
 * A tap receiver on a 2D collider that forwards the first pointer's press position to OnHit while
 * enabled. Awake disables it, so an owner must call Enable before it reacts.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;


namespace RallaLia.DiceBreaker.Encounter
{
	[RequireComponent(typeof(Collider2D))]
	public class HitTarget : MonoBehaviour, IPointerDownHandler
	{
		private const int MAX_POINTERS_COUNT = 1;

		/// <summary>
		/// The empty default allows invoking OnHit before anyone assigns a handler.
		/// </summary>
		public Action<Vector2> OnHit = (Vector2 a) => { };

		private Collider2D _collider2d;
		private bool _enabled = true;

		public bool IsEnabled
		{
			get { return _enabled; }
		}

		public void Awake()
		{
			_collider2d = GetComponent<Collider2D>();
			Disable();
		}

		public void Enable()
		{
			_enabled = true;
			// The collider is toggled with the flag, so a disabled target stops receiving presses
			// at the collider as well as at the flag check.
			_collider2d.enabled = true;
		}

		public void Disable()
		{
			_enabled = false;
			_collider2d.enabled = false;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (_enabled && eventData.pointerId < MAX_POINTERS_COUNT)
			{
				OnHit.Invoke(eventData.position);
			}
		}
	}
}
