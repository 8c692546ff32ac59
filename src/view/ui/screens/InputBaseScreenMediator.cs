using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	/// <summary>
	/// Base mediator of the input screens: turns the view's help, upgrade, back and continue
	/// clicks into app events and passes the measurement system and version to the view.
	/// Subclasses set baseView before base.OnRegister.
	/// </summary>
	public class InputBaseScreenMediator : BaseUIMediator
	{
		private InputBaseScreenView InputView
		{
			get { return (InputBaseScreenView)baseView; }
		}

		public override void OnRegister()
		{
			InputView.dispatcher.AddListener(InputBaseScreenView.ON_HELP_BTN_CLICK_EVENT, OnClickHelpBtn);
			InputView.dispatcher.AddListener(InputBaseScreenView.ON_UPGRADE_BTN_CLICK_EVENT, OnClickUpgradeBtn);
			InputView.dispatcher.AddListener(InputBaseScreenView.ON_BACK_BTN_CLICK_EVENT, OnClickBackBtn);
			InputView.dispatcher.AddListener(InputBaseScreenView.ON_CONTINUE_BTN_CLICK_EVENT, OnClickContinueBtn);

			dispatcher.AddListener(Events.MEASUREMENT_SYSTEM_UPDATED, OnUpdateMsrmSystem);
			dispatcher.AddListener(Events.VERSION_UPDATED, OnUpdateVersion);

			base.OnRegister();
		}

		private void OnClickHelpBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.SHOW_HELP);
		}

		private void OnClickUpgradeBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.SHOW_UPGRADE);
		}

		private void OnClickBackBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.BACK_INPUT);
		}

		private void OnClickContinueBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.CONTINUE_INPUT);
		}

		private void OnUpdateMsrmSystem(IEvent evt)
		{
			InputView.UpdateMsrmSystem((string)evt.data);
		}

		private void OnUpdateVersion(IEvent evt)
		{
			InputView.UpdateVersion((string)evt.data);
		}
	}
}
