/*
 * Sets up the opponent avatar when it wakes. It installs a StandardAi, fetches and initializes the
 * OpponentAttack and OpponentDefense components on the same object, in that order, and subscribes
 * to opponent life-change messages so its damage indicators refresh. The subscription ids are kept
 * and removed in OnDestroy. The avatar is hidden right after Awake; Show and Hide only toggle the
 * target avatar object and then run the callback at once.
 */
using System;
using System.Collections.Generic;

namespace RallaLia.DiceBreaker.Encounter
{
    using UnityEngine;
    using RallaLia.DiceBreaker.Core;
    using SimpleMessageSystem;
    using RallaLia.DiceBreaker.Visual;

    public class OpponentBehaviour : AvatarBaseBehaviour
    {
        /// <summary>
        /// Assigned a StandardAi on awake; the attack and defense turns call into it every frame.
        /// </summary>
        public ICharacterAi Ai;

        public OpponentAttack Attack { get; protected set; }
        public OpponentDefense Defense { get; protected set; }

        /// <summary>
        /// Holds the ids returned by AddListner so that OnDestroy removes exactly these
        /// subscriptions.
        /// </summary>
        protected List<uint> _listners = new List<uint>(10);


        public virtual void PrepareAttack()
        {

        }

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();
            Ai = new StandardAi();

            InitializeAttack();
            InitializeDefense();

            RegisterListners();
        }

        protected virtual void InitializeDefense()
        {
            // Uses Unity's object truth test, so the lookup and Initialize run only when no
            // defense has been assigned yet.
            if (!Defense)
            {
                Defense = GetComponent<OpponentDefense>();
                Defense.Initialize(this);
            }
        }

        protected virtual void InitializeAttack()
        {
            if (!Attack)
            {
                // GetComponent also returns derived types, such as TetrahedronAttack, placed on
                // the same object.
                Attack = GetComponent<OpponentAttack>();
                Attack.Initialize(this);
            }
        }


        public virtual void OnDestroy()
        {
            UnregisterListners();
        }

        protected void UnregisterListners()
        {
            for (int i = 0; i < _listners.Count; ++i)
            {
                SimpleMessageSystem.SMS.RemoveListner(_listners[i]);
            }
        }

        protected virtual void RegisterListners()
        {
            // The lambda reads OpponentTurnData each time a message arrives, not once at
            // registration.
            _listners.Add(SimpleMessageSystem.SMS.AddListner((_) => RefreshDamageIndicators(SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData), MessageType.OpponentLifesNumberChanged, false));
        }

        public override bool StartAsDeactivated
        {
            get { return false; }
        }

        public override void Awake()
        {
            // Base setup runs before hiding, so the avatar is initialized even though it starts
            // invisible.
            base.Awake();
            Hide();
        }

        public override void Show(Action callback = null)
        {
            TargetAvatar.SetActive(true);

            if(callback != null) callback();
        }

        public override void Hide(Action callback = null)
        {
            TargetAvatar.SetActive(false);

            if (callback != null) callback();
        }
    }

}
