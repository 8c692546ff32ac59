using UnityEngine;
using strange.extensions.mediation.impl;

namespace calrabex.view
{
	/// <summary>
	/// Base of the app's views: Init is called by the owner (mediator or parent view), and
	/// visibility is the GameObject's active state.
	/// </summary>
	public class BaseView : EventView
	{
		public RectTransform RectTransform
		{
			get { return transform as RectTransform; }
		}


		public virtual void Init()
		{
		}

		public virtual void Show()
		{
			gameObject.SetActive(true);
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
		}

		public bool IsVisible()
		{
			return gameObject.activeSelf;
		}
	}
}
