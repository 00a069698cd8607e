/*
 * Holds a comic's two script texts and its frame sprites, in order.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Comics
{
    public class Comic : MonoBehaviour
    {
        public TextAsset ScriptPL;
        public TextAsset ScriptEN;
        public Sprite[] Frames;
    }
}
