/*
 * Base for buttons that start deactivated. At awake they wire the click to OnButtonClick and
 * register message listeners; on destroy they remove every id kept in _listners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Visual
{
	public abstract class ActivatorButton : AnimableVisualElement
	{
		public Image Progress;

		public Button Button;

		/// <summary>
		/// Subclasses add listener ids here so UnregisterListners removes them on destroy.
		/// </summary>
		protected List<uint> _listners = new List<uint>(3);

		public override bool StartAsDeactivated
		{
			get { return true; }
		}

		protected virtual void RegisterListners()
		{
		}

		protected virtual void UnregisterListners()
		{
			for (int i = 0; i < _listners.Count; i++)
			{
				SimpleMessageSystem.SMS.RemoveListner(_listners[i]);
			}
		}

		protected abstract void Refresh(SimpleMessageSystem.Message m);

		protected override void InitializeOnAwake()
		{
			base.InitializeOnAwake();

			Button.onClick.AddListener(OnButtonClick);

			RegisterListners();
		}

		protected abstract void OnButtonClick();

		public void OnDestroy()
		{
			UnregisterListners();
		}

		public override void Show(Action callback = null)
		{
			// Show resets the progress fill to full and refreshes with a null message before
			// animating in.
			Progress.fillAmount = 1f;
			
			Refresh(null);

			base.Show(callback);
		}
	}
}
