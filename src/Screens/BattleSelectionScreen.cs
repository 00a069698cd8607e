using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace RallaLia.DiceBreaker.Screens
{
	/// <summary>
	/// Lists the battles of one episode and scrolls to the furthest one available.
	/// </summary>
	public class BattleSelectionScreen : GameScreen
	{
		private BattleSelectionScreenContext _episode;
		private NavigationBar _navigationBar;

		public GameObject BattleElementContainerPrefab;
		public SpriteRenderer BackgorundSpriteRenderer;
		public ScrollRect ScrollView;
		public GameObject Content;
		public Text EpisodeNameLabel;
		public Text EpisodeNumberLabel;
		public Text EpisodeLevelLabel;

		public override bool AddMeToNavigationHistory
		{
			get
			{
				return true;
			}
		}

		public void Awake()
		{
			// The navigation bar is optional; without one, the buttons keep their state.
			this._navigationBar = FindObjectOfType<NavigationBar>();
			if (this._navigationBar)
			{
				this._navigationBar.ShowBoxesButton.gameObject.SetActive(false);
				this._navigationBar.ShowFusionButton.gameObject.SetActive(false);
				this._navigationBar.ShowPlayerProfileButton.gameObject.SetActive(true);
				this._navigationBar.ShowSettingsButton.gameObject.SetActive(true);
				this._navigationBar.ShowShopButton.gameObject.SetActive(true);
				this._navigationBar.GoBackButton.gameObject.SetActive(true);
			}
		}

		public override void OnNavigateTo(object context)
		{
			base.OnNavigateTo(context);

			// Music and Ads.
			Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
			Singleton<AdManager>.Instance.ShowBanner();

			// Data.
			this._episode = context as BattleSelectionScreenContext;
			this.EpisodeNameLabel.text = Singleton<GameManager>.Instance.GetEpisodeNameString(this._episode.Episode);
			this.EpisodeNumberLabel.text = Singleton<GameManager>.Instance.GetEpisodeNumberString(this._episode.Episode);
			this.EpisodeLevelLabel.text = Singleton<GameManager>.Instance.GetEpiodeLevelString(this._episode.Episode.Dificulty);
			this.BackgorundSpriteRenderer.sprite = Singleton<GameManager>.Instance.GetEpisodeBackgroundSprite(this._episode.Episode);
			this.BackgorundSpriteRenderer.gameObject.SetActive(true);

			BattleContext[] battles = Singleton<GameManager>.Instance.GetBattlesForEpisode(this._episode);

			int maxAvailableIndex = 0;
			// The battles are in reverse order in the array.
			for (int i = battles.Length - 1; i >= 0; i--)
			{
				// Instantiate the container.
				GameObject container = GameObject.Instantiate(this.BattleElementContainerPrefab);

				// Set container parent.
				container.transform.SetParent(this.Content.transform, false);

				// Get the battle element.
				BattleElement battleElement = container.GetComponentInChildren<BattleElement>();

				// Set the battle
				battleElement.Battle = battles[i];

				// Set the opponent name.
				battleElement.OpponentNameLabel.text =
					battles[i].Battle.Status == BattleStatus.Locked ?
					"???" : Singleton<GameManager>.Instance.GetCharacterNameString(battles[i].Battle.OpponentId);

				// A completed battle is never marked as next, even when it is the next opponent.
				battleElement.IsNextBattle = battles[i].Battle.Status != BattleStatus.Done &&
					Singleton<GameManager>.Instance.IsNextOpponent(battles[i].Battle.OpponentId);

				// First element is always available.
				// Setup and set status.
				if (i == 0)
				{
					battleElement.SetStatus(i, true, battles[i].Battle.Status);
				}
				else
				{
					// The element is available if it is not locked, or if the
					// previous battle is neither locked nor failed.
					bool elementIsAvailable =
						battles[i].Battle.Status != BattleStatus.Locked ||
                        (battles[i-1].Battle.Status != BattleStatus.Locked &&
                        battles[i-1].Battle.Status != BattleStatus.Fail);

					// Save the index of the last available battle element to scroll down to it for clearness.
					maxAvailableIndex = elementIsAvailable && (maxAvailableIndex < i) ? i : maxAvailableIndex;
					battleElement.SetStatus(i, elementIsAvailable, battles[i].Battle.Status);
				}
			}

			// Scroll to the active battle in to improve clearness.
			float normalizedScrollValue = (maxAvailableIndex == 0) ? 0 :
				(maxAvailableIndex + 1f) / battles.Length;
			this.ScrollView.verticalNormalizedPosition = normalizedScrollValue;

			this.TryToAddGiftToPlayer();
		}

		private void TryToAddGiftToPlayer()
		{
			// The gift scene loads only after the first battle against that opponent is done. The
			// gift01 flag is not set here, so the scene loads on every visit until something else
			// sets it.
			if (this._episode.Episode.Battles[0].OpponentId == "00_0_00" &&
				this._episode.Episode.Battles[0].Status == BattleStatus.Done &&
				!Singleton<GameManager>.Instance.Variables.GetBool("gift01"))
			{
				SceneManager.LoadSceneAsync("gift01", LoadSceneMode.Additive);
			}
		}

		public override object OnNavigateFrom()
		{
			return this._episode;
		}
	}
}
