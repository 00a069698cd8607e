/*
 * Displays the player's counts of potions, shields, special attacks and diamonds as text labels.
 * Show rereads all four from the BattleManager's PlayerTurnData before appearing, so the labels
 * are current even if the values changed while the bar was hidden. After that, each label
 * refreshes on its own message, using listeners registered in Start and removed in OnDestroy.
 */
using RallaLia.DiceBreaker.Core;
using SimpleMessageSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class PlayerStatusBar : VisualElement
    {
        public override bool StartAsDeactivated { get { return true; } }

        private uint _listnerOnPotionsNumberChangedId;
        private uint _listnerOnShieldsNumberChangedId;
        private uint _listnerOnSpecialAttacksNumberChangedId;
        private uint _listnerOnDiamondsNumberChangedId;

        public RawImage PotionsImage;
        public RawImage ShieldsImage;
        public RawImage AttacksImage;
        public RawImage DiamondsImage;

        public Text PotionsLabel;
        public Text ShieldsLabel;
        public Text AttacksLabel;
        public Text DiamondsLabel;

        public override void Show(Action callback = null)
        {
            // The handlers never read their message, so null can be passed to force a refresh.
            OnPotionsNumberChanged(null);
            OnShieldsNumberChanged(null);
            OnSpecialAttacksNumberChanged(null);
            OnDiamondsNumberChanged(null);

            base.Show(callback);
        }

        /// <summary>
        /// Each handler rereads the count from PlayerTurnData and takes nothing from the message
        /// itself.
        /// </summary>
        private void OnPotionsNumberChanged(Message m)
        {
            PotionsLabel.text = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.NumberOfPotions.ToString();
        }

        private void OnShieldsNumberChanged(Message m)
        {
            ShieldsLabel.text = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.NumberOfShields.ToString();
        }

        private void OnSpecialAttacksNumberChanged(Message m)
        {
            AttacksLabel.text = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.NumberOfSpecialAttacks.ToString();
        }

        private void OnDiamondsNumberChanged(Message m)
        {
            DiamondsLabel.text = SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData.Diamonds.ToString();
        }

        public void Start()
        {
            // Listener ids are kept so that OnDestroy can remove exactly these four registrations.
            _listnerOnPotionsNumberChangedId = SMS.AddListner(OnPotionsNumberChanged, MessageType.PotionsNumberChanged, false);
            _listnerOnShieldsNumberChangedId = SMS.AddListner(OnShieldsNumberChanged, MessageType.ShieldsNumberChanged, false);
            _listnerOnSpecialAttacksNumberChangedId = SMS.AddListner(OnSpecialAttacksNumberChanged, MessageType.SpecialAttacksNumberChanged, false);
            _listnerOnDiamondsNumberChangedId = SMS.AddListner(OnDiamondsNumberChanged, MessageType.DiamondsNumberChanged, false);
        }

        public void OnDestroy()
        {
            SMS.RemoveListner(_listnerOnPotionsNumberChangedId);
            SMS.RemoveListner(_listnerOnShieldsNumberChangedId);
            SMS.RemoveListner(_listnerOnSpecialAttacksNumberChangedId);
            SMS.RemoveListner(_listnerOnDiamondsNumberChangedId);
        }
    }
}
