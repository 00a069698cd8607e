/*
 * The four phases of a screen transition, from uncovered to covered and back.
 */
namespace RallaLia.DiceBreaker
{
    public enum TransitionPhase
    {
        Uncovered,
        Covering,
        Covered,
        Uncovering
    }
}
