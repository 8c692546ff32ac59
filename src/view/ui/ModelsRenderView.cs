using strange.extensions.mediation.impl;
using UnityEngine;

namespace calrabex.view.ui
{
	/// <summary>
	/// Area where the human model is drawn, as one model or a split pair; shown with the main
	/// screen.
	/// </summary>
	public class ModelsRenderView : EventView
	{
		public const string ON_RENDER_AREA_UPDATED_EVENT = "on_render_area_updated_event";

		[SerializeField]
		private GameObject singleArea;

		[SerializeField]
		private GameObject splitArea;

		private bool isSplit;


		public void Init()
		{
			isSplit = false;

			UpdateArea();
		}

		/// <summary>
		/// Shown on MAIN; MENU keeps it as it is, since the menu opens over the main screen; any
		/// other state hides it.
		/// </summary>
		public void OnStateChanged(GameStates newState)
		{
			switch (newState)
			{
				case GameStates.MAIN:
					SetVisible(true);
					break;
				case GameStates.MENU:
					break;
				default:
					SetVisible(false);
					break;
			}
		}

		public void ToggleSplit()
		{
			isSplit = !isSplit;

			UpdateArea();
		}


		private void SetVisible(bool flag)
		{
			gameObject.SetActive(flag);

			dispatcher.Dispatch(ON_RENDER_AREA_UPDATED_EVENT);
		}

		private void UpdateArea()
		{
			singleArea.SetActive(!isSplit);
			splitArea.SetActive(isSplit);

			dispatcher.Dispatch(ON_RENDER_AREA_UPDATED_EVENT);
		}
	}
}
