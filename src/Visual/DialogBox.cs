/*
 * A dialog that starts hidden and shows Title and Message with either an OK button or Yes and No
 * buttons. The properties must be set before Show, which copies them into the texts and buttons.
 * Any button hides the box and reports true for OK or Yes and false for No through Callback.
 */
using System;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class DialogBox : AnimableVisualElement
    {
        public enum Buttons
        {
            OkOnly,
            YesNo
        }

        public Text TitleText;
        public Text MessageText;

        public Button OkButton;
        public Button YesButton;
        public Button NoButton;

        public string Title { get; set; }
        public string Message { get; set; }
        public Buttons Style { get; set; }
        public Action<bool> Callback { get; set; }

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        protected override void InitializeOnAwake()
        {
            base.InitializeOnAwake();

            // Added once, on Awake, so repeated showings do not stack listeners.
            OkButton.onClick.AddListener(() => Answer(true));
            YesButton.onClick.AddListener(() => Answer(true));
            NoButton.onClick.AddListener(() => Answer(false));
        }

        public override void Show(Action callback = null)
        {
            TitleText.text = Title;
            MessageText.text = Message;

            OkButton.gameObject.SetActive(Style == Buttons.OkOnly);
            YesButton.gameObject.SetActive(Style == Buttons.YesNo);
            NoButton.gameObject.SetActive(Style == Buttons.YesNo);

            base.Show(callback);
        }

        private void Answer(bool answer)
        {
            // Callback runs right after Hide begins, not after the hide animation ends.
            Hide();

            if (Callback != null)
                Callback(answer);
        }
    }
}
