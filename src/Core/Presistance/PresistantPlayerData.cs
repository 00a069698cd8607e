/*
 * Saved player state. The field initializers give a new object empty slot arrays sized by
 * DiceBreakerRules and an empty box list, so ToItems and the Player constructor get arrays and a
 * list, not null, for a fresh save.
 */
using System.Collections.Generic;

namespace RallaLia.DiceBreaker.Core.Presistance
{
    public class PresistantPlayerData
    {
        public int Cash;
        public long Experience;
        public PresistantItemData[] Equipment = new PresistantItemData[DiceBreakerRules.EQUIPMENT_SIZE];
        public PresistantItemData[] Bag = new PresistantItemData[DiceBreakerRules.BAG_SIZE];
        public List<DiceBoxSize> Boxes = new List<DiceBoxSize>();
        public int PurchasedSmallBoxesCounter;
        public int PurchasedLargeBoxesCounter;
        public int PurchasedMegaBoxesCounter;
    }
}
