/*
 * Waist input screen, visible only in the WAIST state, that rebroadcasts each edit of the numeric
 * field as UPDATED_EVENT.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class WaistInputView : InputBaseScreenView
	{
		public const string UPDATED_EVENT = "updated_event";

		public override void Init()
		{
			base.Init();

			numInput.OnValueChanged += OnWaistUpdated;
		}

		public void OnStateChanged(GameStates newStates)
		{
			if (newStates == GameStates.WAIST)
			{
				Show();
			} else
			{
				Hide();
			}
		}

		public override void UpdateVersion(string value)
		{
			base.UpdateVersion(value);

			// The field accepts input only for the "pro" version; any other value, including null,
			// locks it.
			UpdateInputInteractable(value == "pro");
		}

		private void OnWaistUpdated(float value)
		{
            Debug.Log("WaistInputView::OnWaistUpdated " + value);
			dispatcher.Dispatch(UPDATED_EVENT, value);
		}		
	}
}
