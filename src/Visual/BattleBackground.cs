/*
 * Background sprite shown or hidden by switching its SpriteRenderer on or off, with no animation.
 */
using System;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
	public class BattleBackground : VisualElement
	{
		private SpriteRenderer _renderer;
		
		public override bool StartAsDeactivated
		{
			get { return false; }
		}
		
		protected override void InitializeOnAwake()
		{
			base.InitializeOnAwake();

			_renderer = GetComponent<SpriteRenderer>();
		}
		
		public override void Show(Action callback = null)
		{
			// Unlike animated elements, this sets the renderer directly and does not call base.
			_renderer.enabled = true;
		}
		
		public override void Hide(Action callback = null)
		{
			_renderer.enabled = false;
		}
	}
}
