/*
 * A tappable carousel entry that passes itself to its carousel's Select when tapped and plays its
 * "Buy" animation on purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(Button))]
    public class CaruselItem : MonoBehaviour
    {
        public string ItemName;
        public Animator Animator;

        /// <summary>
        /// Not serialized; ItemsCarusel.Awake sets it at run time, before any tap.
        /// </summary>
        [NonSerialized]
        public ItemsCarusel Carusel;

        public void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => Carusel.Select(this));
        }

        public void OnBuy()
        {
            Animator.Play("Buy");
        }
    }
}
