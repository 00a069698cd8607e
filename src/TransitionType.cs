/*
 * The visual styles a screen transition can be drawn with.
 */
namespace RallaLia.DiceBreaker
{
    public enum TransitionType
    {
        FadeBlack,
        FadeWhite,
        CurtainVertical,
        CurtainHorizontal
    }
}
