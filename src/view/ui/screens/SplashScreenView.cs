/*
 * Shows the splash on the INIT state and hides it again delay seconds after each activation.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace calrabex.view.ui.screens
{
	public class SplashScreenView : View
	{
		[SerializeField]
		private float delay;

		public void OnStateChanged(GameStates newState)
		{
			if (newState == GameStates.INIT)
			{
				Show();
			}
		}

		private void OnEnable()
		{
			// Each Show re-runs this, so a delay of 2 means two seconds per splash.
			Invoke("Hide", delay);
		}

		private void Show()
		{
			gameObject.SetActive(true);
		}

		private void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
