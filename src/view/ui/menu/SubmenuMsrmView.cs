/*
 * Measurement submenu with metric and imperial items shown as a radio pair: a click checks one
 * item, clears the other, then raises the matching event.
 */
using System;
using UnityEngine;

namespace calrabex.view.ui.menu
{
	public class SubmenuMsrmView : SubmenuBaseView
	{
		public event Action OnSelectMetric;
		
		public event Action OnSelectImperial;


		[SerializeField]
		private MenuSubitemView metricBtn;

		[SerializeField]
		private MenuSubitemView imperialBtn;


		/// <summary>
		/// Also called from MenuView.UpdateMsrm to mirror a system chosen elsewhere.
		/// </summary>
		public void SelectMetric()
		{
			metricBtn.IsSelected = true;

			imperialBtn.IsSelected = false;
		}

		public void SelectImperial()
		{
			metricBtn.IsSelected = false;

			imperialBtn.IsSelected = true;
		}


		public override void Init()
		{
			base.Init();

			metricBtn.OnClick += OnSelectMetricHandler;

			imperialBtn.OnClick += OnSelectImperialHandler;
		}


		protected override void SetupLocalization()
		{
			// Only titles are localized here.
			MarkForLocalization(metricBtn.Title);

			MarkForLocalization(imperialBtn.Title);
		}


		private void OnSelectMetricHandler()
		{
			SelectMetric();

			OnSelectMetric();
		}

		private void OnSelectImperialHandler()
		{
			SelectImperial();

			OnSelectImperial();
		}
	}
}
