/*
 * Fills the required Text with the localized string for LocalizationId at Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker
{
    [RequireComponent(typeof(Text))]
    public class LocalizeTextLabel : MonoBehaviour
    {
        Text _textLabel;

        public string LocalizationId;

        public void Awake()
        {
            _textLabel = GetComponent<Text>();
        }

        public void Start()
        {
            _textLabel.text = LocalizationManager.GetLocalizedString(LocalizationId);
        }

        /// <summary>
        /// Unity calls this after each scene load while this object lives, so the text is fetched
        /// again then.
        /// </summary>
        public void OnLevelWasLoaded(int level)
        {
            _textLabel.text = LocalizationManager.GetLocalizedString(LocalizationId);
        }
    }
}
