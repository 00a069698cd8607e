/*
 * Spins the object each frame about one local axis chosen by Axis.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker
{
    public class RotateMe : MonoBehaviour
    {
        public enum AxisEnum { X = 0, Y = 1, Z = 2 };
        public AxisEnum Axis = AxisEnum.Z;
        public float Speed = 1f;

        void Update()
        {
            // Scaling by deltaTime makes Speed degrees per second, so 90 turns a quarter in a
            // second.
            float x = (Axis == AxisEnum.X) ? Speed * Time.deltaTime : 0;
            float y = (Axis == AxisEnum.Y) ? Speed * Time.deltaTime : 0;
            float z = (Axis == AxisEnum.Z) ? Speed * Time.deltaTime : 0;
            transform.Rotate(x, y, z);
        }
    }
}
