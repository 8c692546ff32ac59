/*
 * Binds the weight input screen to the app: edits go out as UPDATE_WEIGHT, and state, threshold
 * and weight events come back into the view.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;
using calrabex.vo;

namespace calrabex.view.ui.screens
{
	public class WeightInputMediator : InputBaseScreenMediator
	{				
		[Inject]
		public WeightInputView View { get; set; }

		public override void OnRegister()
		{
			baseView = View;

			View.dispatcher.AddListener(WeightInputView.UPDATED_EVENT, OnUpdateValue);
			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(Events.WEIGHT_THRESHOLD_UPDATED, OnUpdateWeightThreshold);
			dispatcher.AddListener(Events.WEIGHT_UPDATED, OnWeightUpdated);

			base.OnRegister();
		}

		private void OnUpdateValue(IEvent evt)
		{
			// The payload stays the boxed float from the view's UPDATED_EVENT.
			dispatcher.Dispatch(Events.UPDATE_WEIGHT, evt.data);		
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnUpdateWeightThreshold(IEvent evt)
		{
			View.UpdateThreshold((ThresholdVO)evt.data);
		}

		private void OnWeightUpdated(IEvent evt)
		{
			// The cast needs a boxed float; a boxed double or int would throw.
			View.UpdateValue((float)evt.data);
		}
	}
}
