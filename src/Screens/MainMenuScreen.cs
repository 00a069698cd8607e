/*
 * Main menu screen that wires its buttons once in Awake to sound effects and navigation, and on
 * each entry restarts the intro music and the banner ad. Start always opens episode selection at
 * Easy difficulty, credits get a callback that steps back, and two buttons open fixed external
 * pages. Entering the menu clears the navigation history.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using RallaLia.DiceBreaker.Visual;
using RallaLia.DiceBreaker.Graphics;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Screens
{
    public class MainMenuScreen : GameScreen
    {
        public DificultyLevelSelection DificultyLevelSelector;
        public Button StartButton;
        public Button SettingsButton;
        public Button TutorialsButton;
        public Button CreditsButton;
        public Button FacebookButton;
        public Button TwittersButton;

        private DificultyLevelsContext _dificultylevelsContext;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return true;
            }
        }

        public void Awake()
        {
            StartButton.onClick.AddListener(() =>
            {
                SoundManager.PlayStartButtonClick();
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(EpisodeSelectionScreen), new EpisodesContext(DificultyLevel.Easy));
            });
            SettingsButton.onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(SettingsScreen), null);
            });
            TutorialsButton.onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(TutorialsScreen), null);
            });
            CreditsButton.onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                // The context is an Action that navigates back, handed to CreditsScreen for its
                // use.
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(CreditsScreen), new Action(() =>
                {
                    Singleton<ScreensManager>.Instance.NavigateBack();
                }));
            });
            FacebookButton.onClick.AddListener(() =>
            {
                Application.OpenURL("https://www.facebook.com/examplestudiogames");
            });
            TwittersButton.onClick.AddListener(() =>
            {
                Application.OpenURL("https://twitter.com/ExampleStudioGames");
            });
        }

        public override void OnNavigateTo(object context)
        {
            // The base call starts the curtain uncover, which is delayed by one frame.
            base.OnNavigateTo(context);
            _dificultylevelsContext = Singleton<GameManager>.Instance.GetDificultyLevels();
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();
            // Clears the screens manager's history on every entry to the menu, after the music and
            // banner are started.
            Singleton<ScreensManager>.Instance.ClearHistory();
        }


    }
}
