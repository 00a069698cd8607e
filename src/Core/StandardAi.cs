/*
 * Runs a computer opponent's turn. It chooses to attack or defend, buys shop items, and during
 * defense uses potions and shields on a timer. OnActionSelection goes through a chain of checks on
 * life, the Attitude statistic and the other side's action. Every branch ends in a helper that
 * calls BuyItems and then sets self.Action. The item lists are built from self's equipment on the
 * first BuyItems call and kept afterwards, so they reflect the character seen on that call.
 * DuringTheDefense acts at most once per AI_INTERVAL seconds, counted down in _delay.
 */
using UnityEngine;

using System.Collections.Generic;

namespace RallaLia.DiceBreaker.Core
{
    public class StandardAi : ICharacterAi
    {
        /// <summary>
        /// Seconds between decisions in DuringTheDefense.
        /// </summary>
        const float AI_INTERVAL = 0.1f;

        /// <summary>
        /// Chance that the turn goes offensive once the earlier shortcuts have not already chosen.
        /// </summary>
        const float CHANCE_TO_FORCE_ATTACK = 0.2f;
        /// <summary>
        /// Chance that a defensive preference skips potions and shields and falls through to a
        /// random item.
        /// </summary>
        const float CHANCE_TO_IGNORE_PREFERE_DEFENSIVE_ITEM = 0.1f;

        /// <summary>
        /// Purchase attempts per action selection; an attempt whose CanBuy fails still uses up one.
        /// </summary>
        const int MAX_ITEMS_TO_BUY = 3;

        List<BattleShopItem> _availableItems;
        /// <summary>
        /// Picked from when the other side is not defending.
        /// </summary>
        List<BattleShopItem> _playerAttackItems;
        /// <summary>
        /// Picked from when the other side is defending.
        /// </summary>
        List<BattleShopItem> _playerDefenseItems;

        /// <summary>
        /// Stays null until the lists are built, and afterwards if the equipment has no potion.
        /// </summary>
        PotionItem _potionItem;
        ShieldItem _shieldItem;

        float _delay;
        
        /// <summary>
        /// The checks run in order and the first match decides.
        /// </summary>
        public void OnActionSelection(CharacterTurnData self, CharacterTurnData other)
        {
            // Both sides are normalized, so this lies in -1..1 and is positive when self is
            // healthier.
            float lifeDifference = self.LifeNormalized - other.LifeNormalized;

            // The lists are built inside BuyItems, so the first selection always goes offensive;
            // without potion equipment, every selection does.
            if (_potionItem == null)
            {
                OffensiveAndAttack(self, other);
                return;
            }

            if (other.Action != BattleAction.Attack)
            {
                OffensiveAndAttack(self, other);
                return;
            }

            if (Random.value < CHANCE_TO_FORCE_ATTACK)
            {
                OffensiveAndAttack(self, other);
                return;
            }

            if (CanKillOther(self, other))
            {
                OffensiveAndAttack(self, other);
                return;
            }

            // Low-life branch. With Attitude 0.4 the threshold is 0.3. Then it finishes the other
            // side if it is below max(0.08, 0.05) = 0.08, attacks defensively if ahead by more
            // than 0.6, and defends otherwise.
            if (self.LifeNormalized < ((1f - self.Statistics.Attitude) / 2f))
            {
                if (other.LifeNormalized < Mathf.Max(self.Statistics.Attitude / 5f, 0.05f))
                {
                    OffensiveAndAttack(self, other);
                    return;
                }

                if (lifeDifference > 1f - self.Statistics.Attitude)
                {
                    DefensiveAndAttck(self, other);
                    return;
                }

                DefensiveAndDefend(self, other);
                return;
            }

            // Losing by more than Attitude with potion equipment: with Attitude 0.3, self at 0.5
            // and other at 0.9, the difference of -0.4 means it defends.
            if (lifeDifference < -self.Statistics.Attitude && self.GetLevelOfItemType(ItemType.add_potion) != ItemLevel.None)
            {
                DefensiveAndDefend(self, other);
                return;
            }

            OffensiveAndAttack(self, other);
        }

        /// <summary>
        /// Estimates damage over AttackTime plus 3 seconds at the mean attack delay. AttackTime 5
        /// with delays 0.5 and 1.5 gives a mean of 1, so 1 attack per second, 8 attacks, and 80
        /// damage at Damage 10. Compares against raw Life, not normalized life.
        /// </summary>
        private bool CanKillOther(CharacterTurnData self, CharacterTurnData other)
        {
            const float REACTION_TIME = 3;
            float totalTime = self.Statistics.AttackTime + REACTION_TIME;
            float attackPerSecond = 1 / ((self.Statistics.AttackMinDelay + self.Statistics.AttackMaxDelay) * 0.5f);
            float totalAttacks = totalTime * attackPerSecond;
            float totalDamage = self.Statistics.Damage * totalAttacks;

            return other.Life <= totalDamage;
        }

        private void DefensiveAndDefend(CharacterTurnData self, CharacterTurnData other)
        {
            BuyItems(self, other, prefereDefensive: true);
            self.Action = BattleAction.Defend;
        }

        private void DefensiveAndAttck(CharacterTurnData self, CharacterTurnData other)
        {
            BuyItems(self, other, prefereDefensive: true);
            self.Action = BattleAction.Attack;
        }

        private void OffensiveAndAttack(CharacterTurnData self, CharacterTurnData other)
        {
            BuyItems(self, other, prefereDefensive: false);
            self.Action = BattleAction.Attack;
        }

        /// <summary>
        /// Builds the lists on first use, then makes up to 3 attempts. Each attempt draws a fresh
        /// pick because picks are random and counts change after a purchase, so the same item can
        /// be bought more than once. A null pick stops early.
        /// </summary>
        private void BuyItems(CharacterTurnData self, CharacterTurnData other, bool prefereDefensive)
        {
            if (_availableItems == null)
            {
                InitializeAvailableItems(self);
            }

            BattleShopItem desiredItem = DetermineDesiredItem(self, other, prefereDefensive);
            for (int i = 0; i < MAX_ITEMS_TO_BUY; i++)
            {
                if (desiredItem == null)
                {
                    break;
                }

                if (desiredItem.CanBuy(self, other))
                {
                    desiredItem.OnBuy(self, other, null);
                }

                desiredItem = DetermineDesiredItem(self, other, prefereDefensive);
            }
        }

        /// <summary>
        /// With a defensive preference and a potion or shield available, 90% of the time it returns
        /// the potion until self holds 3, then the shield until 3. Otherwise it returns a random
        /// item from the list matching the other side's action, or null if that list is empty.
        /// </summary>
        private BattleShopItem DetermineDesiredItem(CharacterTurnData self, CharacterTurnData other, bool prefereDefensive)
        {
            if (prefereDefensive)
            {
                if (_potionItem != null || _shieldItem != null)
                {
                    if (Random.value > CHANCE_TO_IGNORE_PREFERE_DEFENSIVE_ITEM)
                    {
                        // there is a potion or shield item and we still need to buy defensive items
                        if (self.NumberOfPotions < 3 && _potionItem != null)
                        {
                            return _potionItem;
                        }

                        if (self.NumberOfShields < 3 && _shieldItem != null)
                        {
                            return _shieldItem;
                        }
                    }
                }
            }

            if (other.Action == BattleAction.Defend)
            {
                return _playerDefenseItems.Count > 0 ? _playerDefenseItems[Random.Range(0, _playerDefenseItems.Count)] : null;
            }
            else
            {
                return _playerAttackItems.Count > 0 ? _playerAttackItems[Random.Range(0, _playerAttackItems.Count)] : null;
            }
        }

        /// <summary>
        /// Creates one shop item per recognized equipment type and ignores the rest. Every item
        /// goes into the attack list; damage, critical chance, attack time, the three clock hand
        /// items, hit sections and decrease defense also go into the defense list. A repeated type
        /// makes another instance, and the potion and shield fields keep the last one. Initialize
        /// runs on every item at the end.
        /// </summary>
        private void InitializeAvailableItems(CharacterTurnData self)
        {
            _availableItems = new List<BattleShopItem>(6);
            _playerAttackItems = new List<BattleShopItem>(6);
            _playerDefenseItems = new List<BattleShopItem>(6);

            for (int i = 0; i < self.Equipment.Length; i++)
            {
                switch (self.Equipment[i].Type)
                {
                    case ItemType.add_potion:
                        _potionItem = new PotionItem();
                        _availableItems.Add(_potionItem);
                        _playerAttackItems.Add(_potionItem);
                        break;

                    case ItemType.add_shield:
                        _shieldItem = new ShieldItem();
                        _availableItems.Add(_shieldItem);
                        _playerAttackItems.Add(_shieldItem);
                        break;

                    case ItemType.add_increase_damage:
                        {
                            var shopItem = new IncreaseDamageItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_increase_defense:
                        {
                            var shopItem = new IncreaseDefenseChanceItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_increase_critical_damage_chance:
                        {
                            var shopItem = new IncreaseCriticalDamageChanceItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_increase_attack_time:
                        {
                            var shopItem = new IncreaseAttackTimeItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_clock_hand_speed_modifire:
                        {
                            var shopItem = new ClockHandSpeedModifireItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_clock_hand_direction_modifire:
                        {
                            var shopItem = new ClockHandDirectionModifireItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_clock_hand_random_speed_modifire:
                        {
                            var shopItem = new ClockHandRandomSpeedModifireItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_decrease_hit_sections:
                        {
                            var shopItem = new DecreaseHitSectionsItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_decrease_damage:
                        {
                            var shopItem = new DecreaseDamageItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                        }
                        break;

                    case ItemType.add_decrease_defense:
                        {
                            var shopItem = new DecreaseDefenseItem();
                            _availableItems.Add(shopItem);
                            _playerAttackItems.Add(shopItem);
                            _playerDefenseItems.Add(shopItem);
                        }
                        break;

                    default:
                        break;
                }
            }

            for (int i = 0; i < _availableItems.Count; i++)
            {
                _availableItems[i].Initialize();
            }
        }

        /// <summary>
        /// No attack-phase behavior.
        /// </summary>
        public void DuringTheAttack(CharacterTurnData self, CharacterTurnData other, float timeLeft)
        {
        }

        /// <summary>
        /// Between decisions it only counts _delay down by the frame time. At 60 fps, 0.1 seconds
        /// is roughly every 6 to 7 frames.
        /// </summary>
        public void DuringTheDefense(CharacterTurnData self, CharacterTurnData other, float timeLeft)
        {
            if(_delay > 0f)
            {
                _delay -= Time.deltaTime;
                return;
            }

            _delay = AI_INTERVAL;

            float life = self.LifeNormalized;

            // Heals when a potion is held and life is below 60% of what is left after one potion's
            // healing. Healing 0.5 gives a threshold of 0.3. Nothing happens while a
            // HarmonizerModifire is active.
            if (self.NumberOfPotions > 0 && 
                self.LifeToHeal < 1f &&
                life < ((1f - self.Statistics.PotionHealingAmount) * 0.6f) &&
                !self.HasModifireOfType<HarmonizerModifire>())
            {
                SingleSceneSingleton<BattleManager>.Instance.ActivatePotionOnOpponent();
            }

            // Raises a shield when one is held, none is active and more than 0.5 seconds remain.
            // This can fire in the same tick as the potion.
            if (self.NumberOfShields > 0 &&
                !self.ShieldIsActive &&
                timeLeft > 0.5f &&
                !self.HasModifireOfType<HarmonizerModifire>())
            {
                SingleSceneSingleton<BattleManager>.Instance.ActivateShieldOnOpponent();
            }
        }
    }
}
