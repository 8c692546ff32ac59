using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace calrabex.view.ui.screens
{
	public class HelpScreenView : BaseUIView
	{
		public const string ON_BACK_BTN_CLICK_EVENT = "on_back_btn_click_event";

		[SerializeField]
		private Text title;

		[SerializeField]
		private Text description;

		[SerializeField]
		private Button closeBtn;

		/// <summary>
		/// The current state is kept so Escape acts only while the screen's state is current.
		/// </summary>
		GameStates curState;

		/// <summary>
		/// The state in which the screen shows.
		/// </summary>
		protected virtual GameStates ShownState
		{
			get { return GameStates.HELP; }
		}

		public override void Init()
		{
			base.Init();

			closeBtn.onClick.AddListener(OnCloseBtnClick);
		}

		protected override void SetupLocalization()
		{
			MarkForLocalization(title);
			MarkForLocalization(description);
		}

		public void OnStateChanged(GameStates newState)
		{
			curState = newState;
			if (newState == ShownState)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		protected void Update()
		{
			if ((curState == ShownState) && Input.GetKeyDown(KeyCode.Escape))
			{
				OnCloseBtnClick();
			}
		}

		private void OnCloseBtnClick()
		{
			dispatcher.Dispatch(ON_BACK_BTN_CLICK_EVENT);
		}
	}
}
