/*
 * Abstract character built from an id, base statistics and an equipment array; its effective
 * statistics are the base values with each equipped item's modifier folded in by the shared rules,
 * in slot order.
 */
using RallaLia.DiceBreaker.Core.Presistance;
using System;

namespace RallaLia.DiceBreaker.Core
{
    public abstract class Character
    {
        private CharacterData _baseStatistics;
        private CharacterData baseStatistics;
        private PresistantItemData[] presistantItemData;

        public Character(string id,  CharacterData baseStatistics, EquipmentItem[] equipment)
        {
            // Id and equipment are required and throw ArgumentNullException when null; base
            // statistics are stored without a check.
            if (id == null)
            {
                throw new ArgumentNullException();
            }
            Id = id;
            if (equipment == null)
            {
                throw new ArgumentNullException();
            }
            this.Equipment = equipment;
            this._baseStatistics = baseStatistics;
        }

        public EquipmentItem[] Equipment { get; private set; }

        public string Id { get; private set; }

        public virtual CharacterData GetBaseStatistics()
        {
            return _baseStatistics;
        }

        public virtual CharacterData GetStatistics()
        {
            CharacterData stats = GetBaseStatistics();
            // Null slots are skipped; additive items stack, while potion, shield and
            // special-attack items overwrite their fields, so when two of those are equipped the
            // later slot wins.
            for (int i = 0;
                 i < Equipment.Length;
                 i++)
            {
                if (Equipment[i] != null)
                {
                    DiceBreakerRules.ApplyCharacterStatisticsModifireFromItem(ref stats, Equipment[i]);
                }
            }
            return stats;
        }
    }
}
