/*
 * A shopkeeper that starts hidden and shows itself when it speaks. Say activates it and passes the
 * text to its balloon. SayWithEmphasis also fires the "Emphasis" animator trigger, whose hash is
 * computed once.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class ShopKeeperController : VisualElement
    {
        private static int EMPHASIS_HASH = Animator.StringToHash("Emphasis");

        public string Id;

        public DialogBalloon Balloon;
        public Animator Animator;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public void Say(string text)
        {
            Show();

            Balloon.Show(text);
        }

        public void SayWithEmphasis(string text)
        {
            Say(text);

            Animator.SetTrigger(EMPHASIS_HASH);
        }
    }
}
