/*
 * Connects the render view with the app-wide dispatcher: the view's area-updated event is
 * rebroadcast as RENDER_AREA_UPDATED, and state changes and split toggles are passed down to the
 * view.
 */
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace calrabex.view.ui
{
	public class ModelsRenderMediator : EventMediator
	{
		[Inject]
		public ModelsRenderView View { get; set; }


		public override void OnRegister()
		{
			base.OnRegister();
			
			View.dispatcher.AddListener(ModelsRenderView.ON_RENDER_AREA_UPDATED_EVENT, OnRenderAreaUpdated);

			dispatcher.AddListener(controller.Events.STATE_UPDATED, OnStateChanged);

			dispatcher.AddListener(controller.Events.TOGGLE_SPLIT, OnToggleSplitMode);
			
			// The view is initialised only after all listeners are in place.
			View.Init();
		}
		
		
		private void OnRenderAreaUpdated(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.RENDER_AREA_UPDATED);
		}
		
		
		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnToggleSplitMode(IEvent evt)
		{
			View.ToggleSplit();
		}
	}
}
