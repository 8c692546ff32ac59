/*
 * Mediator holding only its injected view; it handles no events.
 */
using strange.extensions.mediation.impl;

namespace calrabex.view.ui
{
	public class TitleMediator : EventMediator
	{
		[Inject]
		public TitleView View { get; set; }
	}
}
