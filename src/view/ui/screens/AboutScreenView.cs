using UnityEngine;
using UnityEngine.UI;

namespace calrabex.view.ui.screens
{
	/// <summary>
	/// The help screen's twin for ABOUT, with a scrollable text.
	/// </summary>
	public class AboutScreenView : HelpScreenView
	{
		[SerializeField]
		private ScrollRect scrollRect;

		protected override GameStates ShownState
		{
			get { return GameStates.ABOUT; }
		}

		/// <summary>
		/// 1 is the top of the text, 0 the bottom.
		/// </summary>
		public void UpdateScrollPosition(float value)
		{
			scrollRect.verticalNormalizedPosition = value;
		}
	}
}
