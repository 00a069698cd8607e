/*
 * The three dice box sizes; Small is the default value.
 */
namespace RallaLia.DiceBreaker.Core
{
    public enum DiceBoxSize
    {
        Small,
        Large,
        Mega
    }
}
