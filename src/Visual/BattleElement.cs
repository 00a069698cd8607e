/*
 * One battle entry on the map. Tapping it plays the click sound and navigates to BattleScreen with
 * its BattleContext. SetStatus names the object, makes the button tappable only when available,
 * and shows the done or fail mark plus the next-battle mark.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Screens;

namespace RallaLia.DiceBreaker.Visual
{
    [RequireComponent(typeof(Button))]
    public class BattleElement : MonoBehaviour
    {
        public BattleContext Battle;
        public Text OpponentNameLabel;
        public bool IsNextBattle;

        public GameObject DoneMark;
        public GameObject FailMark;
        public GameObject NextBattleMark;

        public void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundManager.PlayButtonClick();
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleScreen), Battle);
            });
        }

        public void SetStatus(int index, bool isAvailable, BattleStatus status)
        {
            // The index is zero-based: index 0 names the object "Battle1".
            gameObject.name = string.Format("Battle{0}", index + 1);
            GetComponent<Button>().interactable = isAvailable;

            DoneMark.SetActive(status == BattleStatus.Done);
            FailMark.SetActive(status == BattleStatus.Fail);
            // Taken from the IsNextBattle field, not from the arguments.
            NextBattleMark.SetActive(IsNextBattle);
        }
    }
}
