/*
 * Three battle states; Locked is first, so it is the enum's default value.
 */
namespace RallaLia.DiceBreaker.Core
{
    public enum BattleStatus
    {
        Locked,
        Fail,
        Done
    }
}
