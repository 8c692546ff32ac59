/*
 * Full upgrade screen that shows in the UPGRADE state. It fills its description texts from
 * translation keys and the current product price, and gates its buttons and Escape key on the
 * stored state and version. Unlike the other texts, blocks 1, 2 and 4 are text mesh fields that
 * Localize renders itself instead of marking them for localization.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using TMPro;
using calrabex.helper;

namespace calrabex.view.ui.screens
{
	public class UpgradeScreenView : BaseUIView
	{
		public const string ON_UPGRADE_BTN_CLICK_EVENT = "on_upgrade_btn_click_event";
		public const string ON_RESTORE_BTN_CLICK_EVENT = "on_restore_btn_click_event";
		public const string ON_ABOUT_BTN_CLICK_EVENT = "on_about_btn_click_event";
		public const string ON_BACK_BTN_CLICK_EVENT = "on_back_btn_click_event";

		[SerializeField]
		private Text title;

		[SerializeField]
		private TextMeshProUGUI descriptionBlock1;

		[SerializeField]
		private TextMeshProUGUI descriptionBlock2;

		[SerializeField]
		private Text descriptionBlock3;

		[SerializeField]
		private TextMeshProUGUI descriptionBlock4;

		[SerializeField]
		private Button upgradeBtn;

		[SerializeField]
		private Button restoreBtn;

		[SerializeField]
		private Button closeBtn;		


		GameStates curState;
		string version;

		string block1TransKey;
		string block2TransKey;
		string block4TransKey;

		string productPrice;

		public override void Init()
		{
			base.Init();

			// The texts authored in the scene are the translation keys. They are captured here
			// before Localize overwrites them; otherwise a later Localize would look up already
			// translated text as a key.
			block1TransKey = descriptionBlock1.text;
			block2TransKey = descriptionBlock2.text;
			block4TransKey = descriptionBlock4.text;

			upgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
			restoreBtn.onClick.AddListener(OnRestoreBtnClick);
			closeBtn.onClick.AddListener(OnCloseBtnClick);
			descriptionBlock3.gameObject.SetActive(false);
			restoreBtn.gameObject.SetActive(false);
		}

		protected override void SetupLocalization()
		{
			MarkForLocalization(title);
			MarkForLocalization(descriptionBlock3);
			MarkForLocalization(upgradeBtn.GetComponentInChildren<Text>());
			MarkForLocalization(restoreBtn.GetComponentInChildren<Text>());
		}

		public override void Localize()
		{
			base.Localize();

			descriptionBlock1.text = Localizator.GetByKey(block1TransKey);
			descriptionBlock2.text = Localizator.GetByKey(block2TransKey);

			// {0} takes the price and {1} the store name. Before UpdatePrice runs, productPrice is
			// null, which string.Format renders as empty.
			descriptionBlock1.text = string.Format(descriptionBlock1.text, productPrice, "Google");
			descriptionBlock2.text = string.Format(descriptionBlock2.text, productPrice, "Google");

			descriptionBlock4.text = Localizator.GetByKey(block4TransKey);
		}

		public void UpdatePrice(string value)
		{
			productPrice = value;

			// Re-renders every text so the new price appears at once.
			Localize();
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
			if ((curState == GameStates.UPGRADE) && (version != value))
			{
				// Example: with the screen open on "free", a "pro" update differs, so back is
				// dispatched and the screen closes.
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

		public void GoToAbout()
		{
			dispatcher.Dispatch(ON_ABOUT_BTN_CLICK_EVENT);
		}

		private void OnUpgradeBtnClick()
		{
			if (version == "pro")
			{
				return;
			}
			dispatcher.Dispatch(ON_UPGRADE_BTN_CLICK_EVENT);
		}

		private void OnRestoreBtnClick()
		{			
			// Unlike in the popup, restore is not gated on the version.
			dispatcher.Dispatch(ON_RESTORE_BTN_CLICK_EVENT);
		}		

		private void OnCloseBtnClick()
		{
			dispatcher.Dispatch(ON_BACK_BTN_CLICK_EVENT);
		}
	}
}
