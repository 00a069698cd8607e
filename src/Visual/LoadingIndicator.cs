/*
 * A percentage readout that starts hidden and is blanked on each Show. UpdateProgress takes a
 * fraction: 0.456 shows as "46%".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
    public class LoadingIndicator : VisualElement
    {
        public Text ProgressText;

        public override bool StartAsDeactivated
        {
            get { return true; }
        }

        public override void Show(Action callback = null)
        {
            ProgressText.text = string.Empty;

            base.Show(callback);
        }

        public void UpdateProgress(float progress)
        {
            ProgressText.text = string.Format("{0}%", Mathf.RoundToInt(progress * 100f));
        }
    }
}
