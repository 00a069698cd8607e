/*
 * Quality settings screen with one slider. On entry it loads QualityManager's range and current
 * level; on leaving it writes the slider back, applies it and saves it. Awake reduces the
 * navigation bar to a back button and hides cash.
 */
using UnityEngine;
using RallaLia.DiceBreaker.Visual;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Screens
{
    public class SettingsQuality : GameScreen
    {
        public Slider QualitySlider;

        private NavigationBar _navigationBar;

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
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            // The range is set before the value, so the slider clamps the current quality into the
            // new range rather than the old one.
            QualitySlider.maxValue = Singleton<QualityManager>.Instance.MaxQuality;
            QualitySlider.minValue = Singleton<QualityManager>.Instance.MinQuality;
            QualitySlider.value = Singleton<QualityManager>.Instance.Quality;
        }

        public override object OnNavigateFrom()
        {
            // The float slider value is truncated, so 2.7 would be stored as 2; apply runs before
            // save.
            Singleton<QualityManager>.Instance.Quality = (int)QualitySlider.value;
            Singleton<QualityManager>.Instance.ApplySettings();
            Singleton<QualityManager>.Instance.SaveSettings();
            return base.OnNavigateFrom();
        }
    }
}
