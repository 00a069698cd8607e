/*
 * Shows a one-time gift dialog when its scene starts. Whatever the player answers, it hands over
 * an add_potion die, records the gift flag, saves and unloads its own scene. The Yes/No answer
 * only decides whether tutorial_2 is shown now through the TutorialScreen or just marked as seen.
 */
using UnityEngine;
using RallaLia.DiceBreaker.Visual;

namespace RallaLia.DiceBreaker
{
    public class GiftAfterFirstBattle : MonoBehaviour
    {
        /// <summary>
        /// Used both as the saved variable key and as the name of the scene unloaded after the
        /// dialog closes.
        /// </summary>
        public const string GIFT_NAME = "gift01";
        public GameObject GiftIconPrefab;

        void Start()
        {
            Singleton<MessageManager>.Instance.ShowDialogBoxWithIcon(LocalizationManager.GetLocalizedString("message_first_gift_content"),
                LocalizationManager.GetLocalizedString("message_first_gift_title"), DialogBox.Buttons.YesNo, GiftIconPrefab, value =>
                {
                    // Runs for both answers, before the answer is checked, so declining still
                    // grants the item.
                    Singleton<GameManager>.Instance.GetPlayer().PlaceEquipmentItemInBag(Core.EquipmentItem.CreateDiceOfType(Core.ItemType.add_potion));
                    Singleton<GameManager>.Instance.Variables.SetBool(GIFT_NAME, true);
                    Singleton<GameManager>.Instance.SaveGame();
                    UnityEngine.SceneManagement.SceneManager.UnloadScene(GIFT_NAME);

                    if (value)
                    {
                        Singleton<ScreensManager>.Instance.NavigateTo(typeof(Screens.TutorialScreen), new Core.TutorialContext()
                                {
                                    TutorialId = "tutorial_2",
                                    AfterTutorialCallback = () =>
                                        {
                                            // The flag is set only after the tutorial finishes,
                                            // and NavigateBack then leaves the tutorial screen.
                                            Singleton<GameManager>.Instance.Variables.SetBool("tutorial_2", true);
                                            Singleton<ScreensManager>.Instance.NavigateBack();
                                        }
                                });
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.Variables.SetBool("tutorial_2", true);
                    }
                });
        }
    }
}
