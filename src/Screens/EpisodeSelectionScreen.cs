/*
 * Shows one button per difficulty level and, for the level on display, one button per episode;
 * choosing an episode stores it and navigates to battle selection. The level shown first comes
 * from the incoming EpisodesContext, unless the stored last selected episode belongs to another
 * level, which then wins. _dificulty holds the level on display, and OnNavigateFrom returns it as
 * an EpisodesContext. Episode buttons are destroyed and rebuilt on each level change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Screens
{
    public class EpisodeSelectionScreen : GameScreen
    {
        private NavigationBar _navigationBar;
        private DificultyLevel _dificulty;
        private List<GameObject> _episodeElements = new List<GameObject>();

        public GameObject DificultyLevelElementPrefab;
        public GameObject EpisodeElementPrefab;
        public GameObject NextEpisodeMarkPrefab;
        public Transform DificultyLevelsContent;
        public Transform EpisodesContent;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return true;
            }
        }

        public void Awake()
        {
            _navigationBar = FindObjectOfType<NavigationBar>();
            if (_navigationBar)
            {
                _navigationBar.ShowBoxesButton.gameObject.SetActive(false);
                _navigationBar.ShowFusionButton.gameObject.SetActive(false);
                _navigationBar.ShowPlayerProfileButton.gameObject.SetActive(true);
                _navigationBar.ShowSettingsButton.gameObject.SetActive(true);
                _navigationBar.ShowShopButton.gameObject.SetActive(true);
                _navigationBar.GoBackButton.gameObject.SetActive(true);
            }
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();

            GameManager gameManager = Singleton<GameManager>.Instance;
            // With the null fallback, nothing matches in the loop below, since GetEpisodeKey never
            // returns null, so the context's level stays.
            string lastSelectedEpisode = gameManager.Variables.GetString(GameVariables.LAST_SELECTED_EPISODE, null);
            EpisodesContainer[] levels = gameManager.GetDificultyLevels().EpisodesOnLevel;

            // context must be an EpisodesContext; anything else, null included, throws here.
            _dificulty = ((EpisodesContext)context).Dificulty;
            for (int i = 0; i < levels.Length; i++)
            {
                // Array index i is read as the enum value i, so EpisodesOnLevel must follow
                // DificultyLevel's numbering. Declared inside the loop, this local gives each
                // listener its own level.
                DificultyLevel dificulty = (DificultyLevel)i;
                Button button = ScreenElements.Create(DificultyLevelElementPrefab, DificultyLevelsContent, dificulty.ToString(),
                    string.Format("{0} {1}", gameManager.GetEpiodeLevelString(dificulty), gameManager.GetEpisodeProgressString(levels[i].Progresses)));
                // An unavailable level keeps its button with its progress label, but the button
                // cannot be tapped.
                button.interactable = levels[i].IsAvailable;
                button.onClick.AddListener(() =>
                {
                    SoundManager.PlayButtonClick();
                    ShowEpisodes(dificulty);
                });

                // The level of the last selected episode is shown first.
                for (int j = 0; j < levels[i].Episodes.Length; j++)
                {
                    // The key carries the level, so an id repeated on other levels matches only in
                    // the level it was chosen on.
                    if (GetEpisodeKey(levels[i].Episodes[j].Episode) == lastSelectedEpisode)
                    {
                        _dificulty = dificulty;
                    }
                }
            }

            ShowEpisodes(_dificulty);
        }

        private void ShowEpisodes(DificultyLevel dificulty)
        {
            GameManager gameManager = Singleton<GameManager>.Instance;
            // Setting the field here also makes a level tapped later the one that OnNavigateFrom
            // returns.
            _dificulty = dificulty;

            ScreenElements.Clear(_episodeElements);

            EpisodeContext[] episodes = gameManager.GetEpisodes(dificulty);
            for (int i = 0; i < episodes.Length; i++)
            {
                Episode episode = episodes[i].Episode;
                // The button is named by the episode id. Its label has four lines: number, name,
                // level and progress.
                Button button = ScreenElements.Create(EpisodeElementPrefab, EpisodesContent, episode.Id,
                    string.Format("{0}\n{1}\n{2}\n{3}", gameManager.GetEpisodeNumberString(episode), gameManager.GetEpisodeNameString(episode),
                        gameManager.GetEpiodeLevelString(episode.Dificulty), gameManager.GetEpisodeProgressLabelString(episodes[i].Progresses)));
                button.GetComponent<Image>().sprite = gameManager.GetEpisodeCoverSprite(episode);
                button.interactable = episodes[i].IsAvailable;
                // episode is a per-iteration local, so each button opens its own episode.
                button.onClick.AddListener(() => OnEpisodeSelected(episode));

                if (episodes[i].IsNext)
                {
                    GameObject mark = Instantiate(NextEpisodeMarkPrefab);
                    // As a child of the button, the mark is destroyed along with it when
                    // ScreenElements.Clear runs.
                    mark.transform.SetParent(button.transform, false);
                }

                _episodeElements.Add(button.gameObject);
            }
        }

        private void OnEpisodeSelected(Episode episode)
        {
            SoundManager.PlayButtonClick();
            // The key is stored before navigating, so the next OnNavigateTo opens on this
            // episode's level.
            Singleton<GameManager>.Instance.Variables.SetString(GameVariables.LAST_SELECTED_EPISODE, GetEpisodeKey(episode));
            Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleSelectionScreen), new BattleSelectionScreenContext(episode));
        }

        // Every level has episodes of the same ids.
        private static string GetEpisodeKey(Episode episode)
        {
            // The level is written by its enum member name, so renaming a DificultyLevel member
            // leaves keys saved earlier matching nothing.
            return string.Format("{0}{1}{2}", episode.Dificulty, GameVariables.SEPARATOR, episode.Id);
        }

        public override object OnNavigateFrom()
        {
            return new EpisodesContext(_dificulty);
        }
    }
}
