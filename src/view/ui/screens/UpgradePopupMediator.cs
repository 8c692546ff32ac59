/*
 * Connects the upgrade popup to the app. Its upgrade, restore and back clicks become
 * PURCHASE_SUBSCRIPTION, RESTORE_SUBSCRIPTION and BACK_INPUT, while state, version and purchase
 * events flow back into the view. The view's listeners are added before base.OnRegister runs.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	public class UpgradePopupMediator : BaseUIMediator
	{				
		[Inject]
		public UpgradePopupView View { get; set; }

		public override void OnRegister()
		{
			baseView = View;

			View.dispatcher.AddListener(UpgradePopupView.ON_UPGRADE_BTN_CLICK_EVENT, OnClickUpgradeBtn);
			View.dispatcher.AddListener(UpgradePopupView.ON_RESTORE_BTN_CLICK_EVENT, OnClickRestoreBtn);
			View.dispatcher.AddListener(UpgradePopupView.ON_BACK_BTN_CLICK_EVENT, OnClickBackBtn);

			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(Events.VERSION_UPDATED, OnVersionUpdated);
			dispatcher.AddListener(Events.SUBSCRIPTION_PURCHASED, OnSubscriptionPurchased);

			base.OnRegister();
		}

		private void OnClickUpgradeBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.PURCHASE_SUBSCRIPTION);
		}

		private void OnClickRestoreBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.RESTORE_SUBSCRIPTION);
		}

		private void OnClickBackBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.BACK_INPUT);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnVersionUpdated(IEvent evt)
		{
			// The payload must be a string; any other type makes this cast throw.
			View.UpdateVersion((string)evt.data);
		}

		private void OnSubscriptionPurchased(IEvent evt)
		{
			// A purchase is treated as a switch to the "pro" version, which closes the popup if it
			// is open.
			View.UpdateVersion("pro");
		}
	}
}
