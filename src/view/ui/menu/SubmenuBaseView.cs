/*
 * Slides a submenu panel in from the right and back out by easing its anchors each frame in
 * Update. ShowWhithAnimation shows the panel before sliding it in. HideWhithAnimation slides it
 * out and calls Hide only once it arrives.
 */
using UnityEngine;

namespace calrabex.view.ui.menu
{
	public class SubmenuBaseView : BaseUIView
	{
		private RectTransform rectTransform;
		

		private bool showAnimState;

		private bool hideAnimState;

		
		
		public void ShowWhithAnimation()
		{
			Show();

			showAnimState = true;
			
			hideAnimState = false;
		}

		public void HideWhithAnimation()
		{
			showAnimState = false;

			hideAnimState = true;
		}


		protected override void SetupLocalization()
		{
			
		}

		protected override void Awake()
		{
			base.Awake();

			rectTransform = GetComponent<RectTransform>();
		}

		
		protected void Update()
		{
			if (showAnimState)
			{
				Vector2 endAnchor = new Vector2(0.0f, 0.0f);

				if (!IsAnimationValid(endAnchor))
				{
					showAnimState = false;

					return;
				}

				Animate(endAnchor);
			}
			else if (hideAnimState)
			{
				Vector2 endAnchor = new Vector2(1, 0.0f);
	            
				if (!IsAnimationValid(endAnchor))
				{
					hideAnimState = false;
	                
					Hide();
	                
					return;
				}
	            
				Animate(endAnchor);
			}
		}

		private bool IsAnimationValid(Vector2 endAnchor)
		{
			return Vector2.Distance(rectTransform.anchorMin, endAnchor) > 0.001f;
		}

		private void Animate(Vector2 endAnchor)
		{
			// Each frame covers deltaTime×10 of the remaining distance, about a sixth at 60 fps,
			// so from x = 1 toward 0 the first step gives about 0.83; anchorMax stays anchorMin
			// plus (1, 1) so the panel keeps its full size.
			Vector2 anchor = Vector2.Lerp(rectTransform.anchorMin, endAnchor, Time.deltaTime * 10.0f);
            
			rectTransform.anchorMin = anchor;
			rectTransform.anchorMax = new Vector2(anchor.x + 1, anchor.y + 1);
		}
	}
}
