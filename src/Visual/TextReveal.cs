using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    // Unity hides the characters past Revealed when it builds the text's mesh; nothing draws here, so it keeps the count.
    public class TextReveal : MonoBehaviour
    {
        public int Revealed { get; set; }
    }
}
