/*
 * Counts what each side did during one battle. The constructor records the opponent id, the
 * player's level as a 1-based number and the start time. Each Log method adds one to its counter,
 * and the attack logs also add their time. BattleEnd sets the winner and the end time. Start and
 * End come from DateTime.Now, which is local time.
 */
using System;

namespace RallaLia.DiceBreaker.Core
{
    // What happened in one battle; public data, sent as the battle log.
    public class BattleSummary
    {
        public string OpponentId;
        public int PlayerLevel;
        public DateTime Start;
        public DateTime End;
        public bool PlayerWon;

        /// <summary>
        /// Action counts and summed times sit side by side, so a mean attack time is
        /// PlayerAttackTime / PlayerAttackActions; with no logged attacks both stay 0.
        /// </summary>
        public int PlayerAttackActions, OpponentAttackActions;
        public float PlayerAttackTime, OpponentAttackTime;
        public int PlayerAttackTests, PlayerAttackTestsPassed;
        public int PlayerDefenseActions, OpponentDefenseActions;
        public int PlayerNormalHits, PlayerCriticalHits, PlayerSuperCriticalHits, PlayerDefeatedHits;
        public int OpponentNormalHits, OpponentCriticalHits, OpponentSuperCriticalHits, OpponentDefeatedHits;
        public int PlayerSuperAttacks, PlayerPotions, OpponentPotions, PlayerHarmonizers, OpponentHarmonizers;
        public int PlayerPantsu, OpponentPantsu, PlayerCoins;

        /// <summary>
        /// Holds no reference to player or opponent; it copies two values and reads the clock, so
        /// later changes to either object are not reflected here.
        /// </summary>
        public BattleSummary(Player player, Opponent opponent)
        {
            OpponentId = opponent.Id;
            // LevelIndex is 0-based, so index 0 is logged as level 1. It is read once here from
            // the current experience, so experience gained during the battle does not change it.
            PlayerLevel = player.LevelIndex + 1;
            Start = DateTime.Now;
        }

        /// <summary>
        /// Can be called more than once; the last call decides PlayerWon and End.
        /// </summary>
        public void BattleEnd(bool playerWon)
        {
            PlayerWon = playerWon;
            End = DateTime.Now;
        }

        /// <summary>
        /// Each call adds exactly one action and its time; for example, calls with 1.5 and 2.0 give
        /// 2 actions and 3.5 total.
        /// </summary>
        public void LogPlayerAttackAction(float attackTime)
        {
            PlayerAttackActions++;
            PlayerAttackTime += attackTime;
        }

        public void LogOpponentAttackAction(float attackTime)
        {
            OpponentAttackActions++;
            OpponentAttackTime += attackTime;
        }

        /// <summary>
        /// Every test is counted and only passed ones also bump the second counter, so
        /// PlayerAttackTestsPassed never exceeds PlayerAttackTests.
        /// </summary>
        public void LogPlayerAttackTest(bool success)
        {
            PlayerAttackTests++;
            if (success)
            {
                PlayerAttackTestsPassed++;
            }
        }

        public void LogPlayerDefenseAction()
        {
            PlayerDefenseActions++;
        }

        public void LogOpponentDefenseAction()
        {
            OpponentDefenseActions++;
        }

        public void LogPlayerNormalHit()
        {
            PlayerNormalHits++;
        }

        public void LogPlayerCriticalHit()
        {
            PlayerCriticalHits++;
        }

        public void LogPlayerSuperCriticalHit()
        {
            PlayerSuperCriticalHits++;
        }

        public void LogPlayerDefeatedHit()
        {
            PlayerDefeatedHits++;
        }

        public void LogOpponentNormalHit()
        {
            OpponentNormalHits++;
        }

        public void LogOpponentCriticalHit()
        {
            OpponentCriticalHits++;
        }

        public void LogOpponentSuperCriticalHit()
        {
            OpponentSuperCriticalHits++;
        }

        public void LogOpponentDefeatedHit()
        {
            OpponentDefeatedHits++;
        }

        public void LogPlayerSuperAttackUse()
        {
            PlayerSuperAttacks++;
        }

        public void LogPlayerPotionUse()
        {
            PlayerPotions++;
        }

        public void LogOpponentPotionUse()
        {
            OpponentPotions++;
        }

        public void LogPlayerHarmonizerUse()
        {
            PlayerHarmonizers++;
        }

        public void LogOpponentHarmonizerUse()
        {
            OpponentHarmonizers++;
        }

        public void LogPlayerGetPantsu()
        {
            PlayerPantsu++;
        }

        public void LogOpponentGetPantsu()
        {
            OpponentPantsu++;
        }

        public void LogPlayerGetCoin()
        {
            PlayerCoins++;
        }
    }
}
