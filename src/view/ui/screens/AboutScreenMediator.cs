using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	/// <summary>
	/// The help screen's mediator, and the scroll position for the about text.
	/// </summary>
	public class AboutScreenMediator : HelpScreenMediator
	{
		[Inject]
		public AboutScreenView AboutView { get; set; }

		public override void OnRegister()
		{
			dispatcher.AddListener(Events.UPDATE_SCROLL_ABOUT_POSITION, OnUpdateScrollPosition);

			base.OnRegister();
		}

		private void OnUpdateScrollPosition(IEvent evt)
		{
			AboutView.UpdateScrollPosition((float)evt.data);
		}
	}
}
