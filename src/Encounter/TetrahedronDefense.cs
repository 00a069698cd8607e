/*
 * The defense turn for the tetrahedron opponent. At initialization and after each player hit, it
 * rolls a face from 1 to 4, shows the matching digit renderer and sets the paired
 * TetrahedronAttack's damage multiplier to the matching Modifire value. The four multipliers are
 * read from GameManager for the current difficulty after BattleManager initializes. The last face
 * rolled decides how hard the next opponent attack hits.
 */
using System;

namespace RallaLia.DiceBreaker.Encounter
{
    using System;
    using UnityEngine;
    using RallaLia.DiceBreaker.Visual;
    using RallaLia.DiceBreaker.Core;

    public class TetrahedronDefense : OpponentDefense
    {
        public MeshRenderer Digit1;
        public MeshRenderer Digit2;
        public MeshRenderer Digit3;
        public MeshRenderer Digit4;

        private TetrahedronAttack _attack;
        /// <summary>
        /// The last face rolled, from 1 to 4.
        /// </summary>
        private int _randomModifire = 1;
        
        public float Modifire1 = 1;
        public float Modifire2 = 2;
        public float Modifire3 = 3;
        public float Modifire4 = 4;

        public void Awake()
        {
            SingleSceneSingleton<BattleManager>.Instance.InvokeAfterInitialization(GetConfiguration);
        }

        private void GetConfiguration()
        {
            Modifire1 = Singleton<GameManager>.Instance.GetTetrahedronDefense_Modifire1(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            Modifire2 = Singleton<GameManager>.Instance.GetTetrahedronDefense_Modifire2(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            Modifire3 = Singleton<GameManager>.Instance.GetTetrahedronDefense_Modifire3(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
            Modifire4 = Singleton<GameManager>.Instance.GetTetrahedronDefense_Modifire4(SingleSceneSingleton<BattleManager>.Instance.Dificulty);
        }

        protected override void OnHit(Vector2 position)
        {
            // The hit resolves first, so the new roll affects the coming opponent attack, not this
            // tap.
            base.OnHit(position);
            SetRandomAttackModifire();
        }

        public override void Initialize(OpponentBehaviour opponentBehaviour)
        {
            base.Initialize(opponentBehaviour);
            SetRandomAttackModifire();
        }

        private void SetRandomAttackModifire()
        {
            if (!_attack)
            {
                // The attack is found once and cached; OpponentBehaviour initializes Attack before
                // Defense, so it is already set here.
                _attack = _opponentBehaviour.Attack as TetrahedronAttack;
            }

            // All digits are hidden first, so exactly one shows after the roll.
            Digit1.enabled = false;
            Digit2.enabled = false;
            Digit3.enabled = false;
            Digit4.enabled = false;

            // The integer Range overload excludes 5, so faces 1 to 4 are equally likely.
            _randomModifire = UnityEngine.Random.Range(1, 5);

            if (_randomModifire == 1)
            {
                Digit1.enabled = true;
                _attack.AttackModifire = Modifire1;
            }
            else if (_randomModifire == 2)
            {
                Digit2.enabled = true;
                _attack.AttackModifire = Modifire2;
            }
            else if (_randomModifire == 3)
            {
                Digit3.enabled = true;
                _attack.AttackModifire = Modifire3;
            }
            else if (_randomModifire == 4)
            {
                Digit4.enabled = true;
                _attack.AttackModifire = Modifire4;
            }
        }
    }
}
