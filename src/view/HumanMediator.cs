/*
 * Passes app events to the human model: SEX_UPDATED picks the male or female model, and each
 * TOGGLE_WIREFRAME switches between solid and wireframe drawing.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using calrabex.controller;

namespace calrabex.view
{
	public class HumanMediator : EventMediator
	{
		[Inject]
		public HumanView View { get; set; }


		public override void OnRegister()
		{
			base.OnRegister();

			dispatcher.AddListener(Events.SEX_UPDATED, OnSexUpdated);
			dispatcher.AddListener(Events.TOGGLE_WIREFRAME, OnToggleWireframe);
		}


		private void OnSexUpdated(IEvent evt)
		{
			// The event data is read as text, so "m" shows the male model and any other value
			// shows the female one.
			View.UpdateSex(evt.data.ToString());
		}

		private void OnToggleWireframe(IEvent evt)
		{
			View.ToggleWireframe();
		}
	}
}
