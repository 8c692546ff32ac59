/*
 * Binds the waist input screen to the app. The view's value edits become UPDATE_WAIST requests,
 * and waist value, threshold, BMI, fat and fat-range events are passed back into the view. Each
 * payload is unboxed by a cast, so a float event must carry a boxed float, not a double or an int.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;
using calrabex.vo;

namespace calrabex.view.ui.screens
{
	public class WaistInputMediator : InputBaseScreenMediator
	{				
		[Inject]
		public WaistInputView View { get; set; }

		public override void OnRegister()
		{
			baseView = View;

			View.dispatcher.AddListener(WaistInputView.UPDATED_EVENT, OnUpdateValue);
			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(Events.WAIST_THRESHOLD_UPDATED, OnUpdateWaistThreshold);
			dispatcher.AddListener(Events.WAIST_UPDATED, OnWaistUpdated);
			dispatcher.AddListener(Events.BMI_UPDATED, OnBMIUpdated);
			dispatcher.AddListener(Events.FAT_UPDATED, OnFatUpdated);
			dispatcher.AddListener(Events.FAT_RANGE_UPDATED, OnFatRangeUpdated);

			base.OnRegister();
		}

		private void OnUpdateValue(IEvent evt)
		{
			// The value is passed on still boxed, as the view dispatched it.
			dispatcher.Dispatch(Events.UPDATE_WAIST, evt.data);		
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnUpdateWaistThreshold(IEvent evt)
		{
			View.UpdateThreshold((ThresholdVO)evt.data);
		}

		private void OnWaistUpdated(IEvent evt)
		{
			View.UpdateValue((float)evt.data);
		}

		private void OnBMIUpdated(IEvent evt)
		{
			// BMI, Fat and FatRange are set as view properties, not through methods.
			View.BMI = (float)evt.data;
		}

		private void OnFatUpdated(IEvent evt)
		{
			View.Fat = (float)evt.data;
		}

		private void OnFatRangeUpdated(IEvent evt)
		{
			View.FatRange = (float)evt.data;
		}		
	}
}
