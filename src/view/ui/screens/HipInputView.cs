/*
 * Hip screen, shown only in the HIP state. A changed value from the number input is logged and
 * raised as UPDATED_EVENT, and the version decides whether entry is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class HipInputView : InputBaseScreenView
	{
		public const string UPDATED_EVENT = "updated_event";

		public override void Init()
		{
			base.Init();

			numInput.OnValueChanged += OnHipUpdated;
		}

		public void OnStateChanged(GameStates newStates)
		{
			if (newStates == GameStates.HIP)
			{
				Show();
			} else
			{
				Hide();
			}
		}

		/// <summary>
		/// InputBaseScreenMediator calls this on each VERSION_UPDATED.
		/// </summary>
		public override void UpdateVersion(string value)
		{
			base.UpdateVersion(value);

			// As on the waist and neck screens, the entry field is interactive only on "pro".
			UpdateInputInteractable(value == "pro");
		}

		private void OnHipUpdated(float value)
		{
			Debug.Log("HipInputView::OnHipUpdated " + value);
			dispatcher.Dispatch(UPDATED_EVENT, value);
		}
	}
}
