/*
 * Mediates the help screen, and through AboutScreenMediator the about screen too: the back click
 * becomes BACK_INPUT, and each STATE_UPDATED tells the view whether to show.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	public class HelpScreenMediator : BaseUIMediator
	{
		[Inject]
		public HelpScreenView View { get; set; }

		public override void OnRegister()
		{
			// This is set before base.OnRegister, which inits and localizes baseView.
			baseView = View;

			View.dispatcher.AddListener(HelpScreenView.ON_BACK_BTN_CLICK_EVENT, OnClickBackBtn);

			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);

			base.OnRegister();
		}

		private void OnClickBackBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.BACK_INPUT);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}
	}
}
