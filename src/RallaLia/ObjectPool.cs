using UnityEngine;
using System.Collections.Generic;
using System;

namespace RallaLia
{
    /// <summary>
    /// Pools prefab instances that carry component T. Each instance gets a reference to its pool,
    /// and instances move between the available and active lists.
    /// </summary>
    public class ObjectPool<T> where T : MonoBehaviour, PoolObjectInstance<T>
    {
        HashSet<T> _allInstances;
        List<T> _availableInstances;
        List<T> _activeInstances;

        GameObject _prefab;
        Transform _parent;

        System.Action<T> _initializationFucntion;

        /// <summary>
        /// Creates initialNumber instances up front, so the init callback runs during construction.
        /// </summary>
        public ObjectPool(GameObject prefab, int initialNumber, System.Action<T> initializationFucntion, Transform parent = null)
        {
            _allInstances = new HashSet<T>();
            _availableInstances = new List<T>(initialNumber);
            _activeInstances = new List<T>(initialNumber);

            _prefab = prefab;
            _parent = parent;
            _initializationFucntion = initializationFucntion;

            InitializeInstances(initialNumber);
        }

        void InitializeInstances(int initialNumber)
        {
            for (int i = 0; i < initialNumber; i++)
            {
                CreateInstance();
            }
        }

        void CreateInstance()
        {
            var go = GameObject.Instantiate<GameObject>(_prefab);
            T inst = go.GetComponent<T>();
            if(inst)
            {
                // This back-reference lets an instance hand itself back to this pool.
                inst.Pool = this;
            }
            if (_parent)
            {
                // Passing false keeps the prefab's local transform values under the parent.
                go.transform.SetParent(_parent, false);
            }
            // New instances start inactive. They stay in the pool for good, since _allInstances
            // only grows.
            go.SetActive(false);

            T component = go.GetComponent<T>();
            if (_initializationFucntion != null)
            {
                _initializationFucntion(component);
            }

            _allInstances.Add(component);
            _availableInstances.Add(component);
        }

        public T GetInstance()
        {
            // When nothing is free, the pool grows by one instance. GetInstance does not activate
            // the object itself.
            if (_availableInstances.Count < 1)
            {
                CreateInstance();
            }

            T instance = _availableInstances[0];
            instance.Cleanup();
            _activeInstances.Add(instance);
            _availableInstances.RemoveAt(0);
            return instance;
        }

        public void ReturnInstance(T instance)
        {
            //segurança caso tente dar return num item já dado return
            if (instance == null || instance.gameObject == null)
                return;
            
            // Unity's == also treats a destroyed object as null, so those are skipped above.
            instance.gameObject.SetActive(false);

            _availableInstances.Add(instance);
            _activeInstances.Remove(instance);
        }

        public void ReturnAllInstances()
        {
            // The loop runs backwards because ReturnInstance removes each entry from
            // _activeInstances.
            for (int i = _activeInstances.Count - 1; i >= 0; i--)
            {
                ReturnInstance(_activeInstances[i]);
            }
        }

        public T[] GetAllInstances()
        {
           // Returns a copy of every instance ever created, both active and available.
           T[] r = new T[_allInstances.Count];
            _allInstances.CopyTo(r);
            return r;
        }
    }
}
