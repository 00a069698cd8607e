/*
 * Forwards a press on this object's 2D collider to OnHit with its screen position. A pointer whose
 * id is 1 or higher is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

namespace RallaLia.DiceBreaker.Encounter
{ 
    [RequireComponent(typeof(Collider2D))]
    public class ProxyHitTarget : MonoBehaviour, IPointerDownHandler
    {
        private const int MAX_POINTERS_COUNT = 1;

        public Action<Vector2> OnHit = (_) => { };

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.pointerId < MAX_POINTERS_COUNT)
            {
                OnHit(eventData.position);
            }
        }
    }
}
