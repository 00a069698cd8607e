/*
 * Price and two dice chances for one size of dice box.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class DiceBoxData
    {
        public int Price;
        public float ChanceToGetBlankDice;
        public float ChanceToGetSkinDice;
    }
}
