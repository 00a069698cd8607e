/*
 * Speech balloon that reveals its message one letter every GameVariables.TEXT_REVEALING_SPEED
 * seconds through TextReveal, then hides itself AUTO_HIDE_DELAY seconds after the whole text is
 * shown and runs the stored callback. A new message during reveal either replaces the text in
 * place or hides and reopens the balloon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.DiceBreaker.Core;

namespace RallaLia.DiceBreaker.Visual
{
	public class DialogBalloon : AnimableVisualElement
	{
		public const float AUTO_HIDE_DELAY = 2f;
		
		public Text DialogText;

		private TextReveal _textReveal;
		
		private bool _revealing;

		private float _elapsedTimeToRevealLetter;
		private float _elapsedTimeToHide;

		private Action _callback;

		public override bool StartAsDeactivated
		{
			get { return true; }
		}

		protected override void InitializeOnAwake()
		{
			base.InitializeOnAwake();

			_textReveal = DialogText.GetComponent<TextReveal>();
		}

		public void Show(string message, Action callback = null)
		{
			if (_revealing && isActiveAndEnabled)
			{
				// If no letter has appeared yet, the text and callback are swapped without a hide.
				if (_textReveal.Revealed == 0)
				{
					DialogText.text = message;
					_callback = callback;
				}
				else
				{
					_revealing = false;
					
					// Some text is already visible, so the balloon hides and shows again with the
					// new message.
					Hide(() => Show(message, callback));
				}
				
				return;
			}

			_revealing = true;
			_textReveal.Revealed = 0;
			DialogText.text = message;
			_callback = callback;

			// The lambda reads _callback when the show ends, so a callback swapped in during the
			// show is the one kept.
			base.Show(() => RestartRevealing(_callback));
		}

		private void RestartRevealing(Action callback)
		{
			_callback = callback;
			_elapsedTimeToHide = 0f;
			_elapsedTimeToRevealLetter = 0f;
		}

		public void Update()
		{
			// Nothing advances while the balloon is animating in or out.
			if (State != TransitionState.Visible)
				return;

			if (_revealing && _textReveal.Revealed < DialogText.text.Length)
			{
				_elapsedTimeToRevealLetter += Time.deltaTime;
				
				if (_elapsedTimeToRevealLetter > GameVariables.TEXT_REVEALING_SPEED)
				{
					// Subtracting keeps leftover time, so long frames do not slow the reveal rate.
					_elapsedTimeToRevealLetter -= GameVariables.TEXT_REVEALING_SPEED;
					
					_textReveal.Revealed = Mathf.Min(_textReveal.Revealed + 1, DialogText.text.Length);
				}
			}
			
			if (_revealing && _textReveal.Revealed == DialogText.text.Length)
			{
				_elapsedTimeToHide += Time.deltaTime;

				if (_elapsedTimeToHide > AUTO_HIDE_DELAY)
				{
					// The callback is copied before RestartRevealing clears it, then handed to
					// Hide.
					Action callback = _callback;

					RestartRevealing(null);
					
					_revealing = false;
					
					Hide(callback);
				}
			}
		}
	}
}
