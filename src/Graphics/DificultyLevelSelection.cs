/*
 * An empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Graphics
{
    public class DificultyLevelSelection : MonoBehaviour
    {
    }
}
