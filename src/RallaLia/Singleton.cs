using UnityEngine;

namespace RallaLia
{
    /// <summary>
    /// Component based Singleton
    /// only one instance of a type T will be allowed to be instatiated, extra ones will
    /// be destroyed on instantiation
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        static T _instance;
        public static T Instance
        {
            get {return _instance;}
        }

        public virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = (T)this;
                // The instance survives scene loads. A copy placed in a later scene is destroyed
                // with its GameObject.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }
    }
}
