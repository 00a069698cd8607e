/*
 * One shop limit value for an item at one level.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class ShopItemData
    {
        public int Limit;
    }
}
