/*
 * Difficulty levels ordered Easy, Normal, Hard; Easy is the default.
 */
namespace RallaLia.DiceBreaker.Core
{
    public enum DificultyLevel
    {
        Easy,
        Normal,
        Hard
    }
}
