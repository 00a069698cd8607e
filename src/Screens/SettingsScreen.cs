/*
 * Main settings screen. Awake sets up the navigation bar, wires the language, calibration,
 * quality, restart and volume controls, and writes the version label. Each entry restarts the
 * intro music and the banner and loads the current volumes into the sliders. A language change is
 * applied and then followed by a trip through RefreshScreen. Restart is offered only in a local
 * game, behind a Yes/No confirmation and a fade to black, and it ends on the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker.Screens
{
    public class SettingsScreen : GameScreen
    {
        private NavigationBar _navigationBar;

        public Dropdown LanguageSelect;
        public Button TouchDelayCalibration;
        public Button BackupProgress;
        public Button RestoreProgress;
        public Button RestartGame;
        public Button Quality;
        public Slider MusicVolume;
        public Slider SfxVolume;
        public Text VersionLabel;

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
                _navigationBar.ShowPlayerProfileButton.gameObject.SetActive(false);
                _navigationBar.ShowSettingsButton.gameObject.SetActive(false);
                _navigationBar.ShowShopButton.gameObject.SetActive(false);
                _navigationBar.GoBackButton.gameObject.SetActive(true);
                _navigationBar.Cash.gameObject.SetActive(false);
            }

            // Set before the listener is added, so showing the stored language does not trigger a
            // language change.
            LanguageSelect.value = LocalizationManager.GetLangCodeIndex();
            LanguageSelect.onValueChanged.AddListener((value) =>
            {
                LocalizationManager.SetLangCode(value);
                // RefreshScreen navigates back one frame later, so the language change is followed
                // by a return through NavigateBack.
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(RefreshScreen), null);
            });

            // Backup and restore are hidden in both branches; only a local game keeps the restart
            // button and wires it.
            if (Singleton<GameManager>.Instance.IsLocalGame)
            {
                BackupProgress.gameObject.SetActive(false);
                RestoreProgress.gameObject.SetActive(false);

                RestartGame.onClick.AddListener(() =>
                    {
                        SoundManager.PlayButtonClick();
                        // Only a Yes result continues; No closes the dialog and changes nothing.
                        Singleton<MessageManager>.Instance.ShowDialogBox("Zostanie usunięty stan gry. Czy napewno chcesz kontynuować?", "UWAGA", DialogBox.Buttons.YesNo, result =>
                        {
                            if (result)
                            {
                                // Progress is reset only after the screen is covered, and the main
                                // menu is opened from the reset's completion callback.
                                Singleton<ScreenTransitionManager>.Instance.Cover(TransitionType.FadeBlack, () =>
                                    {
                                        Singleton<GameManager>.Instance.RestartGameProgress(() =>
                                            {
                                                Singleton<ScreensManager>.Instance.NavigateTo(typeof(MainMenuScreen), null);
                                            });
                                    });
                            }
                        });
                    });
            }
            else
            {
                BackupProgress.gameObject.SetActive(false);
                RestoreProgress.gameObject.SetActive(false);
                RestartGame.gameObject.SetActive(false);
            }

            TouchDelayCalibration.onClick.AddListener(() =>
                {
                    SoundManager.PlayButtonClick();
                    Singleton<ScreensManager>.Instance.NavigateTo(typeof(SettingsCalibrationScreen), null);
                });

            Quality.onClick.AddListener(() =>
                {
                    SoundManager.PlayButtonClick();
                    Singleton<ScreensManager>.Instance.NavigateTo(typeof(SettingsQuality), null);
                });

            // The volume sliders write straight into SoundManager. OnNavigateTo sets their values
            // from it, which fires these listeners with the same values.
            MusicVolume.onValueChanged.AddListener((v) =>
                {
                    Singleton<SoundManager>.Instance.MusicVolume = v;
                });

            SfxVolume.onValueChanged.AddListener((v) =>
                {
                    Singleton<SoundManager>.Instance.SFXVolume = v;
                });

            // Combines the application version with GameManager's data version string.
            VersionLabel.text = "ver. " + Application.version + "; " + Singleton<GameManager>.Instance.GetDataVersionString();
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            Singleton<AdManager>.Instance.ShowBanner();
            MusicVolume.value = Singleton<SoundManager>.Instance.MusicVolume;
            SfxVolume.value = Singleton<SoundManager>.Instance.SFXVolume;
        }
    }

}
