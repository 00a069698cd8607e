/*
 * Drives three opponent battles with simulated taps and drags, advancing game time with
 * Engine.Run, and judges each special by the change in the player's or the opponent's life. Each
 * test starts a battle by its id, plays turns until the special is on screen, then either leaves
 * it alone or acts on it. Life is read just before the waiting step it is compared against, so
 * earlier turns do not affect the result.
 */
using System;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Encounter;
using StandIn;
using UnityEngine;
using Xunit;

namespace DiceBreaker.Tests
{
    // The opponents' special attacks and defences as the battle runs them.
    public class OpponentSpecialsTests
    {
        /// <summary>
        /// Four seconds of untouched fireballs must lower the player's life and show the fast life
        /// bar; three taps half a second apart, followed by two seconds for the fireballs to
        /// travel, must then lower her life.
        /// </summary>
        [Fact]
        public void FireballsLeftAloneHitThePlayerAndThePlayersOwnHitHer()
        {
            TestGame.StartBattle("01_0_03");
            FireballsAttack fireballs = UnityEngine.Object.FindObjectOfType<DiceBreakerGirlAttack>().FireballsAttack;
            CharacterTurnData player = BattleManager.Instance.PlayerTurnData;
            CharacterTurnData her = BattleManager.Instance.OpponentTurnData;
            her.Life = her.Statistics.Life / 2;
            // Plays with BtnDefendAction until the fireballs object is active in the hierarchy, so
            // the timing below starts from the moment the attack is shown.
            TestGame.PlayUntil("BtnDefendAction", () => fireballs.gameObject.activeInHierarchy);

            // Read here rather than before PlayUntil, so only damage done during the four seconds
            // below counts.
            float life = player.Life;
            Engine.Run(4f);
            Assert.True(player.Life < life);
            Assert.Contains("Fill PlayerStatus/LifeBarFast: ", Pointer.PrintScreen());

            life = her.Life;
            for (int i = 0; i < 3; i++)
            {
                Assert.True(Pointer.Tap("FireballsAttack"));
                Engine.Run(0.5f);
            }
            // Two further seconds after the last tap let the returned fireballs reach her before
            // her life is checked.
            Engine.Run(2f);
            Assert.True(her.Life < life);
        }

        // Its attack clip hits the player unless the tentacle is tapped first; its idle clip makes it ready again, in later turns too.
        [Fact]
        public void AnUntappedTentacleHitsThePlayerATappedOneDoesNot()
        {
            TestGame.StartBattle("01_0_02");
            BandageTentacles tentacles = UnityEngine.Object.FindObjectOfType<FakeDiceBreakerAttack>().Tentacles;
            // One counter per tentacle, raised through its OnPlayerHitCallback, so a hit can be
            // traced to the tentacle that made it.
            int[] hits = new int[tentacles.Tentacles.Length];
            for (int i = 0; i < hits.Length; i++)
            {
                // The loop variable is copied because a C# for-loop variable is shared by every
                // closure; without the copy, each delegate would use the final value, hits.Length,
                // and index outside the array.
                int index = i;
                tentacles.Tentacles[i].OnPlayerHitCallback += delegate { hits[index]++; };
            }
            int attacking = -1;
            // Stores in attacking the index of the first tentacle that is Busy with its collider
            // enabled, or -1 if there is none, and is true only when one was found; the test reads
            // attacking after PlayUntil returns.
            Func<bool> attacks = delegate
            {
                attacking = Array.FindIndex(tentacles.Tentacles, t => t.Busy && t.GetComponent<Collider2D>().enabled);
                return attacking >= 0;
            };

            TestGame.PlayUntil("BtnDefendAction", attacks);
            int tapped = attacking;
            // Tentacle object names count from 1, so index 0 is tapped as "Tentacle1".
            Assert.True(Pointer.Tap("Tentacle" + (tapped + 1)));
            Engine.Run(2f);
            Assert.Equal(0, hits[tapped]);
            Assert.False(tentacles.Tentacles[tapped].Busy);

            // This time the attacking tentacle is left alone; its counter must rise by exactly
            // one, and the player must lose life.
            TestGame.PlayUntil("BtnDefendAction", attacks);
            float life = BattleManager.Instance.PlayerTurnData.Life;
            int hit = attacking;
            Engine.Run(2f);
            Assert.Equal(1, hits[hit]);
            Assert.True(BattleManager.Instance.PlayerTurnData.Life < life);

            // Waits until the whole tentacles object is inactive and then for a new attack,
            // showing the tentacles attack again in a later turn.
            TestGame.PlayUntil("BtnDefendAction", () => !tentacles.gameObject.activeInHierarchy);
            TestGame.PlayUntil("BtnDefendAction", attacks);
        }

        // The Fat Guy's car blocks the player's hits until it is hit enough and swiped away.
        [Fact]
        public void TheFatGuysProtectorBlocksHitsUntilItIsTappedAndSwiped()
        {
            TestGame.StartBattle("00_0_01");
            CharacterTurnData opponent = BattleManager.Instance.OpponentTurnData;
            FatGuyDefense defense = UnityEngine.Object.FindObjectOfType<FatGuyDefense>();
            // Plays with BtnAttackAction until a tap on GoButton succeeds, starting the player's
            // attack.
            TestGame.PlayUntil("BtnAttackAction", () => Pointer.Tap("GoButton"));
            TestGame.PlayUntil(null, () => defense.ProtectorHitTarget.IsEnabled);
            float life = opponent.Life;
            // While the protector stands, a tap on the opponent's Target must leave her life
            // unchanged.
            Pointer.Tap("Target");
            Engine.Run(0.25f);
            Assert.Equal(life, opponent.Life);

            // Taps the protector exactly ProtectorHits times, then drags its swipe target 700 to
            // the left; only after that does a tap on Target lower her life.
            for (int i = 0; i < defense.ProtectorHits; i++)
            {
                Pointer.Tap("ProtectorHitTarget");
                Engine.Run(0.25f);
            }
            Assert.True(Pointer.Drag("ProtectorSwipeTarget", -700f, 0f));
            Engine.Run(0.25f);
            Pointer.Tap("Target");
            Engine.Run(0.25f);
            Assert.True(opponent.Life < life);

            // A sumo swiped away from the side it came in from flies off and goes back to the pool while the attack goes on.
            FatGuyAttack attack = UnityEngine.Object.FindObjectOfType<FatGuyAttack>();
            SwipeSumo sumo = null;
            TestGame.PlayUntil("BtnDefendAction", delegate
            {
                // Picks the first SwipeSumo under the sumo parent whose collider is enabled, so
                // the chosen sumo is one that is ready to be swiped.
                sumo = Array.Find(attack.SumoParentTransform.GetComponentsInChildren<SwipeSumo>(), s => s.GetComponent<Collider2D>().enabled);
                return sumo != null;
            });
            // Renamed so that Pointer.Drag can find this one sumo by name.
            sumo.name = "SwipedSumo";
            // Sets where it came in from to 5 units to the right of its present local position;
            // the drag below goes 700 straight up, away from that point.
            sumo.StartPosition = sumo.transform.localPosition + new Vector3(5f, 0f, 0f);
            Assert.True(Pointer.Drag("SwipedSumo", 0f, 700f));
            Engine.Run(0.5f);
            // The background still being active shows the attack goes on, while the swiped sumo
            // itself is inactive.
            Assert.True(attack.Background.activeSelf);
            Assert.False(sumo.gameObject.activeSelf);
        }
    }
}
