/*
 * Stores an item as three fields and converts arrays of items both ways. Both conversions keep the
 * array length and slot positions, and a null slot stays null, so empty bag slots keep their
 * places.
 */
namespace RallaLia.DiceBreaker.Core.Presistance
{
    public class PresistantItemData
    {
        public string Skin;
        public ItemType Type;
        public ItemLevel Level;

        public static PresistantItemData[] FromItems(EquipmentItem[] items)
        {
            // A null array throws on Length; an empty array gives an empty result.
            PresistantItemData[] data = new PresistantItemData[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null)
                {
                    // Only Skin, Type and Level are copied into the record.
                    data[i] = new PresistantItemData { Skin = items[i].Skin, Type = items[i].Type, Level = items[i].Level };
                }
            }
            return data;
        }

        public static EquipmentItem[] ToItems(PresistantItemData[] data)
        {
            EquipmentItem[] items = new EquipmentItem[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != null)
                {
                    // Each item is rebuilt through the EquipmentItem constructor from the three
                    // stored fields.
                    items[i] = new EquipmentItem(data[i].Skin, data[i].Type, data[i].Level);
                }
            }
            return items;
        }
    }
}
