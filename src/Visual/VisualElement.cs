/*
 * The base for UI elements shown and hidden by activating their game object. Awake runs the
 * subclass's InitializeOnAwake, then deactivates elements whose StartAsDeactivated is true. Show
 * and Hide switch activation and then call the callback at once; subclasses may override them to
 * delay it.
 */
using System;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public abstract class VisualElement : MonoBehaviour
    {
        public abstract bool StartAsDeactivated { get; }

        public virtual void Awake()
        {
            InitializeOnAwake();

            if (StartAsDeactivated)
                gameObject.SetActive(false);
        }

        protected virtual void InitializeOnAwake()
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Show(Action callback = null)
        {
            gameObject.SetActive(true);

            // the first activation wakes the object up, and Awake may deactivate it again
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);

            if (callback != null)
                callback();
        }

        public virtual void Hide(Action callback = null)
        {
            gameObject.SetActive(false);

            if (callback != null)
                callback();
        }
    }
}
