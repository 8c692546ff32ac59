/*
 * Turns the start view's button click into the global START event and passes every state change to
 * the view, which shows itself only on START.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	public class StartScreenMediator : BaseUIMediator
	{				
		[Inject]
		public StartScreenView View { get; set; }

		public override void OnRegister()
		{
			baseView = View;

			View.dispatcher.AddListener(StartScreenView.ON_START_BTN_CLICK_EVENT, OnClickStartBtn);
			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);

			base.OnRegister();
		}

		private void OnClickStartBtn(IEvent evt)
		{
			// The view's local event becomes the app-wide START request.
			dispatcher.Dispatch(Events.START);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}
	}
}
