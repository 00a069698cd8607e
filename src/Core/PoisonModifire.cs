/*
 * Drains a share of the victim's life on each turn of the opposing side. The share is min(0.99,
 * 0.03 * damage^n), where n counts these turns. With a damage value of 2, 100 life drops to 94 and
 * then by 12% of the rest. Life is clamped to at least 1, and each tick sends a poisoning
 * notification and a life-change message.
 */
using UnityEngine;
using SimpleMessageSystem;

namespace RallaLia.DiceBreaker.Core
{
    public class PoisonModifire : ModifireBase, ITurnDataModifire
    {
        private int turnCounter;

        public PoisonModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetPoisonDuration(level);
        }


        public void ApplyOnCharacterTurnData(CharacterTurnData data, bool isPlayerTurn)
        {
            // Ticks only on turns of the side that does not own the modifier, so the owner's
            // opponent is the one who loses life.
            if (isPlayerTurn != IsPlayer)
            {
                turnCounter++;
                // The 0.99 cap stops an exponentially growing share from wiping out all remaining
                // life.
                data.Life -= data.Life * Mathf.Min(0.99f, 0.01f * (3 * Mathf.Pow(GameManager.Instance.GetPoisonDamage(Level), turnCounter)));

                data.Life = Mathf.Max(data.Life, 1);

                ItemTypeMessage message = MessageFactory.GetMessage<ItemTypeMessage>();

                message.value = ItemType.enable_poisoning;

                SMS.SendMessage(MessageType.NotifyOnModifire, message);

                SMS.SendMessage(MessageType.PlayerLifesNumberChanged);
            }
        }
    }
}
