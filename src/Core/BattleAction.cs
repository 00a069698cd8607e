/*
 * The actions a battle turn can take; Undefined is first, so it is the enum's default value.
 */
namespace RallaLia.DiceBreaker.Core
{
    public enum BattleAction
    {
        Undefined,
        Attack,
        Defend,
        Shop
    }
}
