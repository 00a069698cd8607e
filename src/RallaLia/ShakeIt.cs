using UnityEngine;

namespace RallaLia
{
    /// <summary>
    /// Performs continuous object shake
    /// </summary>
    public class ShakeIt : MonoBehaviour
    {
        public float Intensity = 0.02f;

        Vector3 _originLocalPosition;
        float _lastIntensity;

        public void Awake()
        {
            _originLocalPosition = transform.localPosition;
        }

        /// <summary>
        /// Offsets from the local position saved in Awake by a random point inside a sphere of
        /// radius Intensity, with z pinned.
        /// </summary>
        void Update()
        {
            // When Intensity drops to 0, one more pass runs, and a zero offset puts the object
            // back at its origin.
            if(_lastIntensity != Intensity || Intensity > 0)
            {
                _lastIntensity = Intensity;
                var p = _originLocalPosition + Random.insideUnitSphere * Intensity;
                p.z = _originLocalPosition.z;

                transform.localPosition = p;
            }
        }
    }
}
