/*
 * Shows a battle's result, cash and experience from the context it is given, with two buttons.
 * More cash opens the reward video screen with the same context; the button is hidden when the
 * context says the cash was already multiplied. Continue pays cash and experience to the player,
 * saves progress and navigates back. Both buttons set both to non-interactable on click, so the
 * first tap disables the other path as well.
 */
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Screens
{
    public class BattleSummaryScreen : GameScreen
    {
        private BattleSummaryScreenContext _context;

        public Text ResultLabel;
        public Text CashLabel;
        public Text ExperienceLabel;
        public Button MoreCashButton;
        public Button ContinueButton;

        public override bool AddMeToNavigationHistory
        {
            get
            {
                return false;
            }
        }

        public void Awake()
        {
            MoreCashButton.onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                // Disabling both buttons before leaving stops a second tap from starting another
                // navigation or paying the reward twice.
                MoreCashButton.interactable = ContinueButton.interactable = false;
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(RewardVideoAdScreen), _context);
            });
            ContinueButton.onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                MoreCashButton.interactable = ContinueButton.interactable = false;

                // Paid here, once, so that the cash multiplied by Robotto is paid instead of the first amount.
                Player player = Singleton<GameManager>.Instance.GetPlayer();
                player.Cash += _context.Cash;
                player.Experience += _context.Experience;
                Singleton<GameManager>.Instance.UpdateProgressAndSave(_context.Battle, _context.Status);

                // Back to the battle selection.
                Singleton<ScreensManager>.Instance.NavigateBack();
            });
        }

        public override void OnNavigateTo(object context)
        {
            base.OnNavigateTo(context);
            // A context of any other type leaves _context null, and the next line throws.
            _context = context as BattleSummaryScreenContext;
            // The status name is lowercased into the key; for example, BattleStatus.Done gives
            // battle_summary_done.
            ResultLabel.text = LocalizationManager.GetLocalizedString("battle_summary_" + _context.Status.ToString().ToLower());
            CashLabel.text = _context.Cash.ToString();
            ExperienceLabel.text = _context.Experience.ToString();
            MoreCashButton.gameObject.SetActive(!_context.CashMultiplied);
        }
    }
}
