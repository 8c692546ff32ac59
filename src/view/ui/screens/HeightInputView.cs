/*
 * Height screen, shown only in the HEIGHT state; when its number input reports a changed value,
 * the view raises UPDATED_EVENT with that value.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class HeightInputView : InputBaseScreenView
	{
		public const string UPDATED_EVENT = "updated_event";

		public override void Init()
		{
			base.Init();

			// In imperial, height is entered as feet and inches.
			DataType = MeasurementDataType.FT_IN;
			numInput.OnValueChanged += OnHeightUpdated;
		}

		public void OnStateChanged(GameStates newStates)
		{
			if (newStates == GameStates.HEIGHT)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		private void OnHeightUpdated(float value)
		{
			dispatcher.Dispatch(UPDATED_EVENT, value);
		}
	}
}
