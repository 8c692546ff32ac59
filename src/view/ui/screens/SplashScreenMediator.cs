/*
 * Forwards each global state change, unboxed from the event payload as a GameStates value, to the
 * splash view, which decides whether to appear.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	public class SplashScreenMediator : EventMediator
	{
		[Inject]
		public SplashScreenView View { get; set; }

		public override void OnRegister()
		{
			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}
	}
}
