/*
 * Sbyte levels: None and OUT_OF_STOCK share -1, Lv1 is 0, and Master equals Lv6, which is 5.
 */
namespace RallaLia.DiceBreaker.Core
{
    public enum ItemLevel : sbyte
    {
        None = -1,
        OUT_OF_STOCK = -1,
        Lv1 = 0,
        Lv2 = 1,
        Lv3 = 2,
        Lv4 = 3,
        Lv5 = 4,
        Lv6 = 5,
        Master = Lv6
    }
}
