namespace RallaLia.DiceBreaker.Visual
{
    // The equipped dice: a tapped one goes back to the first free place in the bag.
    public class EquipmentEquiped : EquipmentBag
    {
        protected override bool IsBag
        {
            get { return false; }
        }
    }
}
