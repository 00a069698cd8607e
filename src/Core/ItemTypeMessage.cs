/*
 * A Message subclass that carries one ItemType value.
 */
using SimpleMessageSystem;

namespace RallaLia.DiceBreaker.Core
{
    public class ItemTypeMessage : Message
    {
        public ItemType value;
    }
}
