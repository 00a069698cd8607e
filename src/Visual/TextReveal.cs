using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    // How many characters of the text are shown: a balloon reveals its text one character at a time.
    public class TextReveal : MonoBehaviour
    {
        public int Revealed { get; set; }
    }
}
