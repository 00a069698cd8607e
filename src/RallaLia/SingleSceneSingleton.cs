using UnityEngine;

namespace RallaLia
{
    /// <summary>
    /// Component based SceneSingleton. Use same as Singleton.
    ///
    /// </summary>
    public abstract class SingleSceneSingleton<T> : MonoBehaviour where T : SingleSceneSingleton<T>
    {
        static T _instance;
        public static T Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Use base.Awake() on child class to set instance
        /// </summary>
        public virtual void Awake()
        {
            // The first Awake wins. Any later instance has its whole GameObject destroyed
            // immediately.
            if (_instance == null)
            {
                _instance = (T)this;
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        public virtual void OnDestroy()
        {
            // Clearing the reference lets an instance in the next scene register. A destroyed
            // duplicate leaves it untouched.
            if (_instance == this)
                _instance = null;
        }
    }
}
