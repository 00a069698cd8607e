/*
 * Shows the shop during the player's turn. It displays the status bar, shop items, controls,
 * shopkeeper and powerup panels, uncovers the screen, and polls the shop controls until they
 * report done. It then covers the screen and hides the shop parts and status bar, leaving the
 * powerup panels shown.
 */
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using System.Collections;
using UnityEngine;

namespace RallaLia.DiceBreaker.Encounter
{
    public class PlayerShopingState : IBattleState
    {
        /// <summary>
        /// The flag is set on the first run, and Initialize does nothing beyond that.
        /// </summary>
        bool _initialized = false;

        private void Initialize()
        {
            _initialized = true;
        }

        public IEnumerator ExecuteCoroutine()
        {
            if (!_initialized)
                Initialize();

            var battle = SingleSceneSingleton<BattleManager>.Instance;

            battle.PlayerStatusBar.Show(null);
            battle.ShopItems.Show(null);
            battle.ShopControls.Show(null);
            battle.ShopKeeper.Show(null);
            battle.PlayerStatusPowerups.Show(null);
            battle.OpponentStatusPowerups.Show(null);

            Singleton<ScreenTransitionManager>.Instance.Uncover(null);

            // The as cast yields null if ShopControls is not a ShopElement, and the IsDone loop
            // would then throw.
            ShopElement shopControls = battle.ShopControls as ShopElement;
            while (!shopControls.IsDone)
                yield return null;

            // Shop elements are hidden only once the cover transition has finished, so the player
            // does not see them disappear.
            Singleton<ScreenTransitionManager>.Instance.Cover(null);
            while (Singleton<ScreenTransitionManager>.Instance.Phase != TransitionPhase.Covered)
                yield return null;

            battle.PlayerStatusBar.Hide(null);
            battle.ShopItems.Hide(null);
            battle.ShopKeeper.Hide(null);
            battle.ShopControls.Hide(null);
        }
    }
}
