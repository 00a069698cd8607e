/*
 * Fills the throw animation's slots with the player's dice skin prefabs from the scene's
 * BattleManager, giving slot i skin i.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
    public class PlayerDiceThrowAnimation : DiceThrowAnimationBase
    {
		protected override GameObject GetDicePrefabAtIndex( int i )
		{ 
            return SingleSceneSingleton<BattleManager>.Instance.PlayerDicesSkinsPrefabs[i];
		}
	}
}
