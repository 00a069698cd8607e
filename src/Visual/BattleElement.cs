using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Screens;

namespace RallaLia.DiceBreaker.Visual
{
    public class BattleElement : MonoBehaviour, IPointerClickHandler
    {
        public BattleContext Battle;
        public Text OpponentNameLabel;
        public bool IsNextBattle;

        public GameObject LockedMark;
        public GameObject DoneMark;
        public GameObject FailMark;
        public GameObject NextBattleMark;

        private bool _isAvailable;

        public void SetStatus(int index, bool isAvailable, BattleStatus status)
        {
            gameObject.name = string.Format("Battle{0}", index + 1);
            _isAvailable = isAvailable;

            LockedMark.SetActive(!isAvailable);
            DoneMark.SetActive(status == BattleStatus.Done);
            FailMark.SetActive(status == BattleStatus.Fail);
            NextBattleMark.SetActive(IsNextBattle);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_isAvailable)
            {
                SoundManager.PlayButtonClick();
                Singleton<ScreensManager>.Instance.NavigateTo(typeof(BattleScreen), Battle);
            }
        }
    }
}
