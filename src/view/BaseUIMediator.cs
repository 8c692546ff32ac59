using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace calrabex.view
{
	/// <summary>
	/// Mediator of a BaseUIView: subclasses set baseView before base.OnRegister, which inits and
	/// localizes the view and localizes it again on each UPDATE_TRANSLATIONS.
	/// </summary>
	public class BaseUIMediator : EventMediator
	{
		protected BaseUIView baseView;


		public override void OnRegister()
		{
			base.OnRegister();

			dispatcher.AddListener(controller.Events.UPDATE_TRANSLATIONS, OnUpdateTranslations);

			baseView.Init();

			baseView.Localize();
		}


		private void OnUpdateTranslations(IEvent evt)
		{
			baseView.Localize();
		}
	}
}
