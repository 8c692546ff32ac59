/*
 * Start screen that is visible only in the START state and reports its button through the view's
 * own dispatcher.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class StartScreenView : BaseUIView
	{
		public const string ON_START_BTN_CLICK_EVENT = "on_start_btn_click_event";

		[SerializeField]
		private Button startBtn;

		public override void Init()
		{
			base.Init();

			// Calling Init more than once would add a second listener and dispatch twice per
			// click.
			startBtn.onClick.AddListener(OnStartBtnClick);
		}

		protected override void SetupLocalization()
		{
			MarkForLocalization(startBtn.GetComponentInChildren<Text>());
		}		

		public void OnStateChanged(GameStates newStates)
		{
			if (newStates == GameStates.START)
			{
				Show();
			} else
			{
				Hide();
			}
		}

		private void OnStartBtnClick()
		{
			dispatcher.Dispatch(ON_START_BTN_CLICK_EVENT);
		}
	}


}
