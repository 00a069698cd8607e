/*
 * The actions a comic script can ask of a player; CommandsParser turns each script keyword into
 * one call here, and say passes its balloon number as balloonType.
 */
namespace RallaLia.DiceBreaker.Comics
{
    public interface IComicPlayer
    {
        void ShowNextFrame();
        void Say(string name, string message, int balloonType);
        void HideFrame();
        void ShakeAndProcessNextCommand(float value);
        void StartShakeAndProcessNextCommand(float value);
        void StopShakeAndProcessNextCommand();
        void FadeToPrimaryMusic();
        void FadeToSecondaryMusic();
        void ShowCredits();
        void Wait();
        void End();
    }
}
