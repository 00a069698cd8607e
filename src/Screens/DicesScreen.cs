/*
 * A game screen that is never added to the navigation history.
 */
namespace RallaLia.DiceBreaker.Screens
{
    public class DicesScreen : GameScreen
    {
        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }
    }
}
