/*
 * Mediator holding only its injected view; it handles no events.
 */
using strange.extensions.mediation.impl;

namespace calrabex.view
{
	public class OverUIMouseControllerMediator : EventMediator
	{
		[Inject]
		public OverUIMouseControllerView View { get; set; }
	}
}
