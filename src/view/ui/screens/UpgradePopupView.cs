/*
 * Upgrade popup shown only in the UPGRADE state. It stores the current state and version so that
 * its buttons and the Escape key can be gated. Clicks go out as local events on the view's
 * dispatcher, and a version change while the popup is open dispatches the back event to close it.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class UpgradePopupView : BaseUIView
	{
		public const string ON_UPGRADE_BTN_CLICK_EVENT = "on_upgrade_btn_click_event";
		public const string ON_RESTORE_BTN_CLICK_EVENT = "on_restore_btn_click_event";
		public const string ON_BACK_BTN_CLICK_EVENT = "on_back_btn_click_event";

		[SerializeField]
		private Text title;

		[SerializeField]
		private Text description;

		[SerializeField]
		private Button upgradeBtn;

		[SerializeField]
		private Button restoreBtn;

		[SerializeField]
		private Button closeBtn;

		GameStates curState;
		string version;

		public override void Init()
		{
			base.Init();

			// The restore button starts hidden, and nothing here shows it again.
			restoreBtn.gameObject.SetActive(false);

			upgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
			restoreBtn.onClick.AddListener(OnRestoreBtnClick);
			closeBtn.onClick.AddListener(OnCloseBtnClick);
		}

		protected override void SetupLocalization()
		{
			MarkForLocalization(title);
			MarkForLocalization(description);
			MarkForLocalization(upgradeBtn.GetComponentInChildren<Text>());
			MarkForLocalization(restoreBtn.GetComponentInChildren<Text>());
		}

		public void OnStateChanged(GameStates newState)
		{
			curState = newState;
			if (newState == GameStates.UPGRADE)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		public void UpdateVersion(string value)
		{
			// Example: with the popup open on "free", a purchase sends "pro", so the popup closes;
			// a repeated "pro" does nothing. Because version starts null, the first version that
			// arrives while the popup is open also counts as a change.
			if ((curState == GameStates.UPGRADE) && (version != value))
			{
				OnCloseBtnClick();
			}
			version = value;
		}

		protected void Update()
		{
			if ((curState == GameStates.UPGRADE) && Input.GetKeyDown(KeyCode.Escape))
			{
				OnCloseBtnClick();
			}
		}

		private void OnUpgradeBtnClick()
		{
			// A pro version needs no upgrade, so the click is dropped.
			if (version == "pro")
			{
				return;
			}
			dispatcher.Dispatch(ON_UPGRADE_BTN_CLICK_EVENT);
		}

		private void OnRestoreBtnClick()
		{
			if (version == "free")
			{
				return;
			}
			dispatcher.Dispatch(ON_RESTORE_BTN_CLICK_EVENT);
		}		

		private void OnCloseBtnClick()
		{
			dispatcher.Dispatch(ON_BACK_BTN_CLICK_EVENT);
		}
	}
}
