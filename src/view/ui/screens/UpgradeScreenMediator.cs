/*
 * Links the full upgrade screen to the app. Four view clicks become purchase, restore, about and
 * back requests, and state, version, price and subscription events are passed into the view. A
 * version change while the screen is open makes the view dispatch back, which closes it.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using calrabex.controller;

namespace calrabex.view.ui.screens
{
	public class UpgradeScreenMediator : BaseUIMediator
	{				
		[Inject]
		public UpgradeScreenView View { get; set; }

		public override void OnRegister()
		{
			baseView = View;

			View.dispatcher.AddListener(UpgradeScreenView.ON_UPGRADE_BTN_CLICK_EVENT, OnClickUpgradeBtn);
			View.dispatcher.AddListener(UpgradeScreenView.ON_RESTORE_BTN_CLICK_EVENT, OnClickRestoreBtn);
			View.dispatcher.AddListener(UpgradeScreenView.ON_ABOUT_BTN_CLICK_EVENT, OnClickAboutBtn);
			View.dispatcher.AddListener(UpgradeScreenView.ON_BACK_BTN_CLICK_EVENT, OnClickBackBtn);

			dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
			dispatcher.AddListener(Events.VERSION_UPDATED, OnVersionUpdated);
			dispatcher.AddListener(Events.PRICE_UPDATED, OnPriceUpdated);
			dispatcher.AddListener(Events.SUBSCRIPTION_RESTORED, OnSubscriptionRestored);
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

		private void OnClickAboutBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.SHOW_ABOUT);
		}

		private void OnClickBackBtn(IEvent evt)
		{
			dispatcher.Dispatch(Events.BACK_INPUT);
		}

		private void OnStateChanged(IEvent evt)
		{
			View.OnStateChanged((GameStates)evt.data);
		}

		private void OnSubscriptionRestored(IEvent evt)
		{
			View.UpdateVersion("free");
		}

		private void OnVersionUpdated(IEvent evt)
		{
			// The payload must be a string; any other type makes this cast throw.
			View.UpdateVersion((string)evt.data);
		}

		private void OnPriceUpdated(IEvent evt)
		{
			// The view stores the price string and re-renders it into two description blocks at
			// once.
			View.UpdatePrice((string)evt.data);
		}

		private void OnSubscriptionRestoreFail(IEvent evt)
		{
			View.UpdateVersion("pro");
		}

		private void OnSubscriptionPurchased(IEvent evt)
		{
			// Example: with the screen open on "free", this "pro" differs, so the view closes the
			// screen.
			View.UpdateVersion("pro");
		}

		private void OnSubscriptionPurchaseFail(IEvent evt)
		{
			View.UpdateVersion("free");
		}
	}
}
