/*
 * Mediator holding only its injected view; it handles no events.
 */
using strange.extensions.mediation.impl;

namespace calrabex.view.ui
{
	public class CloseAppPopupMediator : EventMediator
	{
		[Inject]
		public CloseAppPopupView View { get; set; }
	}
}
