/*
 * Builds the player character from base statistics and saved data, and holds cash, experience, the
 * bag, unopened boxes and box purchase counts. GetPresistantData writes all of them back into a
 * new saved-data object. Equipment and bag pass through PresistantItemData conversion both ways,
 * and Boxes is copied into a new list both ways, so the live player and its saved data never share
 * that list. LevelIndex and ExperienceForNextLevel are asked of GameManager on every read, so they
 * follow Experience at once.
 */
using System.Collections.Generic;
using RallaLia.DiceBreaker.Core.Presistance;

namespace RallaLia.DiceBreaker.Core
{
    public class Player : Character
    {
        public Player(string id, CharacterData baseStatistics, PresistantPlayerData data)
            : base(id, baseStatistics, PresistantItemData.ToItems(data.Equipment))
        {
            Cash = data.Cash;
            Experience = data.Experience;
            Bag = PresistantItemData.ToItems(data.Bag);
            Boxes = new List<DiceBoxSize>(data.Boxes);
            PurchasedSmallBoxesCounter = data.PurchasedSmallBoxesCounter;
            PurchasedLargeBoxesCounter = data.PurchasedLargeBoxesCounter;
            PurchasedMegaBoxesCounter = data.PurchasedMegaBoxesCounter;
        }

        public int Cash { get; set; }

        public long Experience { get; set; }

        public EquipmentItem[] Bag { get; private set; }

        // Boxes bought and not opened yet.
        public List<DiceBoxSize> Boxes { get; private set; }

        public int PurchasedSmallBoxesCounter { get; private set; }

        public int PurchasedLargeBoxesCounter { get; private set; }

        public int PurchasedMegaBoxesCounter { get; private set; }

        public int LevelIndex
        {
            get { return Singleton<GameManager>.Instance.GetPlayerLevelIndex(Experience); }
        }

        public long ExperienceForNextLevel
        {
            get { return Singleton<GameManager>.Instance.GetPlayerNextLevelData(Experience).Experience; }
        }

        /// <summary>
        /// Every size is added to Boxes, but only Small, Large and Mega bump a counter, so a value
        /// outside the enum is stored without being counted.
        /// </summary>
        public void AddNewBox(DiceBoxSize size)
        {
            Boxes.Add(size);
            switch (size)
            {
                case DiceBoxSize.Small:
                    PurchasedSmallBoxesCounter++;
                    break;
                case DiceBoxSize.Large:
                    PurchasedLargeBoxesCounter++;
                    break;
                case DiceBoxSize.Mega:
                    PurchasedMegaBoxesCounter++;
                    break;
            }
        }

        /// <summary>
        /// Array.IndexOf finds the first null slot, which receives the item; when the bag is full
        /// the item is not placed and the caller is not told.
        /// </summary>
        public void PlaceEquipmentItemInBag(EquipmentItem item)
        {
            int slot = System.Array.IndexOf(Bag, null);
            if (slot >= 0)
            {
                Bag[slot] = item;
            }
        }

        /// <summary>
        /// Counters are written back as they are, so purchase totals survive a save and load even
        /// after the boxes themselves are opened.
        /// </summary>
        public PresistantPlayerData GetPresistantData()
        {
            return new PresistantPlayerData
            {
                Cash = Cash,
                Experience = Experience,
                Equipment = PresistantItemData.FromItems(Equipment),
                Bag = PresistantItemData.FromItems(Bag),
                Boxes = new List<DiceBoxSize>(Boxes),
                PurchasedSmallBoxesCounter = PurchasedSmallBoxesCounter,
                PurchasedLargeBoxesCounter = PurchasedLargeBoxesCounter,
                PurchasedMegaBoxesCounter = PurchasedMegaBoxesCounter
            };
        }
    }
}
