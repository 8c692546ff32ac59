/*
 * Translates menu view events into app-wide controller events and passes app-wide state, locale,
 * measurement system and version updates back to the view. Language and system choices become
 * fixed payloads: "en" or "de" with UPDATE_LOCAL_BY_USER, and "metric" or "imperial" with
 * UPDATE_MEASUREMENT_SYSTEM.
 */
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace calrabex.view.ui.menu
{
	public class MenuMediator : BaseUIMediator
	{
		[Inject]
		public MenuView View { get; set; }


		public override void OnRegister()
		{
			// baseView is set first so it is already assigned when base.OnRegister runs at the
			// end.
			baseView = View;
			
			View.dispatcher.AddListener(MenuView.ON_MENU_BTN_CLICK_EVENT, OnMenuBtnClick);
			View.dispatcher.AddListener(MenuView.ON_BACK_BTN_CLICK_EVENT, OnBackBtnClick);
			
			View.dispatcher.AddListener(MenuView.ON_SELECT_ENG_EVENT, OnSelectEng);
			View.dispatcher.AddListener(MenuView.ON_SELECT_GR_EVENT, OnSelectGr);
			View.dispatcher.AddListener(MenuView.ON_SELECT_METRIC_EVENT, OnSelectMetric);
			View.dispatcher.AddListener(MenuView.ON_SELECT_IMPERIAL_EVENT, OnSelectImperial);
			View.dispatcher.AddListener(MenuView.ON_UPGRADE_BTN_CLICK_EVENT, OnClickUpgradeBtn);
			View.dispatcher.AddListener(MenuView.ON_ABOUT_BTN_CLICK_EVENT, OnClickAboutBtn);

			dispatcher.AddListener(controller.Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(controller.Events.LOCAL_UPDATED, OnLocalChanged);
			dispatcher.AddListener(controller.Events.MEASUREMENT_SYSTEM_UPDATED, OnMsrmChanged);
			dispatcher.AddListener(controller.Events.VERSION_UPDATED, OnVersionChanged);
			
			base.OnRegister();
		}

		
		private void OnMenuBtnClick(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.SHOW_MENU);
		}

		private void OnBackBtnClick(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.BACK_INPUT);
		}

		private void OnSelectEng(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.UPDATE_LOCAL_BY_USER, "en");
		}

		private void OnSelectGr(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.UPDATE_LOCAL_BY_USER, "de");
		}


		private void OnSelectMetric(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.UPDATE_MEASUREMENT_SYSTEM, "metric");
		}

		private void OnSelectImperial(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.UPDATE_MEASUREMENT_SYSTEM, "imperial");
		}

		private void OnClickUpgradeBtn(IEvent evt)
		{
			// BACK_INPUT is dispatched before SHOW_UPGRADE, so whatever handles back input runs
			// before the upgrade request.
			dispatcher.Dispatch(controller.Events.BACK_INPUT);
			
			dispatcher.Dispatch(controller.Events.SHOW_UPGRADE);
		}

		private void OnClickAboutBtn(IEvent evt)
		{
			dispatcher.Dispatch(controller.Events.SHOW_ABOUT);
		}


		private void OnStateChanged(IEvent evt)
		{
			// evt.data must hold a GameStates value, or the cast fails.
			View.OnStateChanged((GameStates)evt.data);
		}

		/// <summary>
		/// The payloads of these three events are cast to string, so they must carry string data or
		/// null.
		/// </summary>
		private void OnLocalChanged(IEvent evt)
		{
			View.UpdateLang((string)evt.data);
		}

		private void OnMsrmChanged(IEvent evt)
		{
			View.UpdateMsrm((string)evt.data);
		}

		private void OnVersionChanged(IEvent evt)
		{
			View.UpdateVersion((string)evt.data);
		}
	}
}
