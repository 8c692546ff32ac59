/*
 * Connects the height screen to the app. The value edited in the view goes out as UPDATE_HEIGHT,
 * while state changes, height ranges and updated heights come back into the view.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;
using calrabex.vo;

namespace calrabex.view.ui.screens
{
	public class HeightInputMediator : InputBaseScreenMediator
	{
		[Inject]
		public HeightInputView View { get; set; }

		public override void OnRegister()
		{
			// This must be set before base.OnRegister, which casts baseView to InputBaseScreenView
			// and calls Init and Localize on it.
			baseView = View;

			View.dispatcher.AddListener(HeightInputView.UPDATED_EVENT, OnUpdateValue);
			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(Events.HEIGHT_THRESHOLD_UPDATED, OnUpdateHeightThreshold);
			dispatcher.AddListener(Events.HEIGHT_UPDATED, OnHeightUpdated);

			base.OnRegister();
		}

		private void OnUpdateValue(IEvent evt)
		{
			dispatcher.Dispatch(Events.UPDATE_HEIGHT, evt.data);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnUpdateHeightThreshold(IEvent evt)
		{
			View.UpdateThreshold((ThresholdVO)evt.data);
		}

		private void OnHeightUpdated(IEvent evt)
		{
			View.UpdateValue((float)evt.data);
		}
	}
}
