namespace RallaLia.DiceBreaker.Comics
{
    public interface IComicPlayer
    {
        void ShowNextFrame();
        void Say(string name, string message, int balloonType);
        void HideFrame();
        void ShakeAndProcessNextCommand(float Value);
        void StartShakeAndProcessNextCommand(float Value);
        void StopShakeAndProcessNextCommand();
        void FadeToPrimaryMusic();
        void FadeToSecondaryMusic();
        void ShowCredits();
        void Wait();
        void End();
    }
}
