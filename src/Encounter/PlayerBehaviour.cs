/*
 * Player avatar. On awake it subscribes to player life-change messages, so its damage indicators
 * refresh from the battle's current player turn data. It removes those subscriptions when
 * destroyed.
 */
using System.Collections.Generic;

namespace RallaLia.DiceBreaker.Encounter
{
    using UnityEngine;
    using RallaLia.DiceBreaker.Core;
    using RallaLia.DiceBreaker.Visual;
    using SimpleMessageSystem;


    public class PlayerBehaviour : AvatarBaseBehaviour
    {
        public GameObject SuperAttackEffectPrefab;

        /// <summary>
        /// Holds the ids returned by AddListner, so OnDestroy removes exactly what was added.
        /// </summary>
        protected List<uint> _listners = new List<uint>(10);

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();

            RegisterListners();
        }

        public void OnDestroy()
        {
            UnregisterListners();
        }

        private void UnregisterListners()
        {
            for (int i = 0; i < _listners.Count; ++i)
            {
                SimpleMessageSystem.SMS.RemoveListner(_listners[i]);
            }
        }

        protected void RegisterListners()
        {
            _listners.Add(SimpleMessageSystem.SMS.AddListner((_) => RefreshDamageIndicators(SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData), MessageType.PlayerLifesNumberChanged, false));
        }
    }

}
