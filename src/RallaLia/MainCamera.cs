using System;
using UnityEngine;

namespace RallaLia
{
    /// <summary>
    /// Scene singleton for the main camera. Only the registered instance caches its Camera
    /// component.
    /// </summary>
    public class MainCamera : SingleSceneSingleton<MainCamera>
    {
        [NonSerialized]
        public Camera Camera;

        public override void Awake()
        {
            base.Awake();

            // A duplicate removed in base.Awake is not Instance, so it skips this.
            if (Instance == this)
            {
                Camera = GetComponent<Camera>();
            }
        }
    }
}
