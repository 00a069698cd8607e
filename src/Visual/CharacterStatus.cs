/*
 * Life bar for the player or opponent, chosen by IsPlayer. A fast bar jumps to current life over
 * max life on each life-change message. A slow bar rises with it at once but falls toward it only
 * after SLOW_LIFE_UPDATE_DELAY seconds without change, at one full bar per second. Initialize
 * copies avatar and name from BattleManager, and Start subscribes to the matching message type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
	public class CharacterStatus : VisualElement
	{
		private const float SLOW_LIFE_UPDATE_SPEED = 1f;
		private const float SLOW_LIFE_UPDATE_DELAY = 0.5f;
		
		public bool IsPlayer;

		public Image AvatarImage;
		public Image LifeBarFast;
		public Image LifeBarSlow;

		public Text NameLabel;

		private List<uint> _listners = new List<uint>();

		/// <summary>
		/// -1 marks that no life values have been seen yet.
		/// </summary>
		private float _lastMaxLife = -1f;
		private float _lastFastLife = -1f;
		private float _timeSinceLastDamageTaken;

		public override bool StartAsDeactivated
		{
			get { return true; }
		}

		private void OnLifeNumberChanged(SimpleMessageSystem.Message m)
		{
			if (SingleSceneSingleton<BattleManager>.Instance)
			{
				CharacterTurnData data = IsPlayer ? SingleSceneSingleton<BattleManager>.Instance.PlayerTurnData : SingleSceneSingleton<BattleManager>.Instance.OpponentTurnData;

				// Only a change in max or current life updates the bars and restarts the delay.
				if (_lastMaxLife != data.Statistics.Life || _lastFastLife != data.Life)
				{
					_lastMaxLife = data.Statistics.Life;
					_lastFastLife = data.Life;

					// Example: life 30 of max 120 gives a fill of 0.25.
					LifeBarFast.fillAmount = _lastFastLife / _lastMaxLife;

					// Healing raises the slow bar immediately so it never sits below the fast bar.
					if (LifeBarFast.fillAmount > LifeBarSlow.fillAmount)
					{
						LifeBarSlow.fillAmount = LifeBarFast.fillAmount;
					}

					_timeSinceLastDamageTaken = 0f;
				}
			}
		}

		public override void Initialize()
		{
			if (IsPlayer)
			{
				AvatarImage.sprite = SingleSceneSingleton<BattleManager>.Instance.PlayerAvatarSprite;
				NameLabel.text = SingleSceneSingleton<BattleManager>.Instance.PlayerNameString;
			}
			else
			{
				AvatarImage.sprite = SingleSceneSingleton<BattleManager>.Instance.OpponentAvatarSprite;
				NameLabel.text = SingleSceneSingleton<BattleManager>.Instance.OpponentNameString;
			}
		}

		public void Start()
		{
			if (IsPlayer)
			{
				_listners.Add(SimpleMessageSystem.SMS.AddListner(OnLifeNumberChanged, SimpleMessageSystem.MessageType.PlayerLifesNumberChanged, false));
			}
			else
			{
				_listners.Add(SimpleMessageSystem.SMS.AddListner(OnLifeNumberChanged, SimpleMessageSystem.MessageType.OpponentLifesNumberChanged, false));
			}
		}

		public void OnDestroy()
		{
			for (int i = 0; i < _listners.Count; i++)
			{
				SimpleMessageSystem.SMS.RemoveListner(_listners[i]);
			}
		}

		public void Update()
		{
			_timeSinceLastDamageTaken += Time.deltaTime;

			if (_timeSinceLastDamageTaken > SLOW_LIFE_UPDATE_DELAY)
			{
				if (LifeBarSlow.fillAmount > LifeBarFast.fillAmount)
				{
					// Example: slow 0.75, fast 0.25; after the 0.5 s delay it drops 1 per second,
					// reaching 0.25 in 0.5 s, and the clamp below stops overshoot.
					LifeBarSlow.fillAmount -= Time.deltaTime * SLOW_LIFE_UPDATE_SPEED;

					if (LifeBarSlow.fillAmount < LifeBarFast.fillAmount)
					{
						LifeBarSlow.fillAmount = LifeBarFast.fillAmount;
					}
				}
			}
		}
	}
}
