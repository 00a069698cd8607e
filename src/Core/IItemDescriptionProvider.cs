/*
 * Supplies an item's description text for a given ItemLevel.
 */
namespace RallaLia.DiceBreaker.Core
{
    public interface IItemDescriptionProvider
    {
        string GetDescription(ItemLevel level);
    }
}
