/*
 * Calibration screen where a slider sets the clock-hand delay stored in GameManager, while a demo
 * JudgmentClock runs with that delay. Entering the screen starts the music and the banner. After
 * 0.1 s it loads the saved value into the slider, starts the demo and only then uncovers the
 * screen.
 */
using System.Collections;
using RallaLia.DiceBreaker.Visual;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Screens
{
    public class SettingsCalibrationScreen : GameScreen
    {
        private NavigationBar _navigationBar;

        public JudgmentClock TestClock;
        public Slider DelayValue;
        public Text DelayValueLabel;
        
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
            // Every slider change is written straight to GameManager, and then the clock and label
            // are updated from it.
            DelayValue.onValueChanged.AddListener((v)=>
                {
                    Singleton<GameManager>.Instance.ClockHandCalibration = v;
                    RefreshUi();
                });
        }

        public override void OnNavigateTo(object context)
        {
            Singleton<SoundManager>.Instance.PlayMusic(MusicClips.INTRO);
            StartCoroutine(ActivateClock());
            Singleton<AdManager>.Instance.ShowBanner();
        }

        private IEnumerator ActivateClock()
        {
            yield return new WaitForSeconds(0.1f);
                       
            // Setting the value fires onValueChanged only if the value changes; the explicit
            // RefreshUi below covers an unchanged value.
            DelayValue.value =  Singleton<GameManager>.Instance.ClockHandCalibration;
            TestClock.Show(null);
            RefreshUi();                        
            TestClock.StartDemoMode();
            // The base uncover runs last, after the 0.1 s wait, so the clock is already running
            // when the screen appears.
            base.OnNavigateTo(null);
        }

        private void RefreshUi()
        {
            TestClock.CalibrationDelay = Singleton<GameManager>.Instance.ClockHandCalibration;
            // The stored value is multiplied by 1000 for milliseconds, so 0.05 shows as 50.00 ms
            // and 0.005 as 05.00 ms.
            DelayValueLabel.text = string.Format("{0:00.00} ms", (TestClock.CalibrationDelay * 1000.0f));
        }
    }
}
