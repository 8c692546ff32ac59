/*
 * Connects the hip screen to the app. The hip value edited in the view goes out as UPDATE_HIP,
 * while state changes, hip ranges, the updated hip and the BMI, fat and fat range results flow
 * into the view.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;
using calrabex.vo;

namespace calrabex.view.ui.screens
{
	public class HipInputMediator : InputBaseScreenMediator
	{
		[Inject]
		public HipInputView View { get; set; }

		public override void OnRegister()
		{
			// This is needed before base.OnRegister, which uses baseView for the shared button
			// listeners and for Init and Localize.
			baseView = View;

			View.dispatcher.AddListener(HipInputView.UPDATED_EVENT, OnUpdateValue);
			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(Events.HIP_THRESHOLD_UPDATED, OnUpdateHipThreshold);
			dispatcher.AddListener(Events.HIP_UPDATED, OnHipUpdated);
			// The BMI and fat results arrive boxed as floats, so the casts in the handlers throw
			// if an event carries another type.
			dispatcher.AddListener(Events.BMI_UPDATED, OnBMIUpdated);
			dispatcher.AddListener(Events.FAT_UPDATED, OnFatUpdated);
			dispatcher.AddListener(Events.FAT_RANGE_UPDATED, OnFatRangeUpdated);

			base.OnRegister();
		}

		private void OnUpdateValue(IEvent evt)
		{
			dispatcher.Dispatch(Events.UPDATE_HIP, evt.data);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnUpdateHipThreshold(IEvent evt)
		{
			View.UpdateThreshold((ThresholdVO)evt.data);
		}

		private void OnHipUpdated(IEvent evt)
		{
			View.UpdateValue((float)evt.data);
		}

		private void OnBMIUpdated(IEvent evt)
		{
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
