/*
 * At Start, looks up a sprite by LocalizationId for the required Image, then resizes the Image to
 * the sprite's native pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker
{
    [RequireComponent(typeof(Image))]
    public class LocalizeImageSprite : MonoBehaviour
    {
        Image _image;

        public string LocalizationId;

        public void Awake()
        {
            _image = GetComponent<Image>();
        }

        public void Start()
        {
            _image.sprite = LocalizationManager.GetLocalizedSprite(LocalizationId);
            _image.SetNativeSize();
        }
    }
}
