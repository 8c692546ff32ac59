/*
 * Weight input screen, visible only in the WEIGHT state, that rebroadcasts each numeric edit on
 * its own dispatcher.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class WeightInputView : InputBaseScreenView
	{
		public const string UPDATED_EVENT = "updated_event";

		[SerializeField]
		private Text page;

		public override void Init()
		{
			base.Init();

			// Assigned after base.Init, so this is the value that stands once Init returns.
			DataType = MeasurementDataType.Weight;
			numInput.OnValueChanged += OnWeightUpdated;
		}

		public void OnStateChanged(GameStates newStates)
		{
			if (newStates == GameStates.WEIGHT)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		private void OnWeightUpdated(float value)
		{
			dispatcher.Dispatch(UPDATED_EVENT, value);
		}
	}
}
