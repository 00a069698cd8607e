using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RallaLia.DiceBreaker.Visual
{
    public class CaruselItem : MonoBehaviour, IPointerClickHandler
    {
        public string ItemName;
        public Animator Animator;

        [NonSerialized]
        public ItemsCarusel Carusel;

        public void OnPointerClick(PointerEventData eventData)
        {
            Carusel.Select(this);
        }

        public void OnBuy()
        {
            Animator.Play("Buy");
        }
    }
}
