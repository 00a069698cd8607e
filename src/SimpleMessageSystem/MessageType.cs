/*
 * The kinds of messages SMS routes; a listener receives only messages sent under the exact kind it
 * registered with.
 */
namespace SimpleMessageSystem
{
    public enum MessageType
    {
        BeforeNavigateFrom,
        PlayerLifesNumberChanged,
        OpponentLifesNumberChanged,
        SpecialAttacksNumberChanged,
        PotionsNumberChanged,
        ShieldsNumberChanged,
        ModifiresListChanged,
        NotifyOnModifire,
        DiamondsNumberChanged,
        EquipmentItemsChanged,
        EquipmentItemsReorganized,
        CashChanged
    }
}
