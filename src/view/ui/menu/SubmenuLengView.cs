/*
 * Language submenu with English and German items shown as a radio pair: a click checks one item,
 * clears the other, then raises the matching event.
 */
using System;
using UnityEngine;

namespace calrabex.view.ui.menu
{
	public class SubmenuLengView : SubmenuBaseView
	{
		public event Action OnSelectEng;
		
		public event Action OnSelectGr;


		[SerializeField]
		private MenuSubitemView engBtn;

		[SerializeField]
		private MenuSubitemView grBtn;


		public void SelectEng()
		{
			engBtn.IsSelected = true;

			grBtn.IsSelected = false;
		}

		public void SelectGr()
		{
			engBtn.IsSelected = false;

			grBtn.IsSelected = true;
		}


		public override void Init()
		{
			base.Init();

			engBtn.OnClick += OnSelectEngHandler;

			grBtn.OnClick += OnSelectGrHandler;
		}


		/// <summary>
		/// Both title and value labels of each item are localized.
		/// </summary>
		protected override void SetupLocalization()
		{
			MarkForLocalization(engBtn.Title);
			
			MarkForLocalization(engBtn.Value);

			MarkForLocalization(grBtn.Title);

			MarkForLocalization(grBtn.Value);
		}


		private void OnSelectEngHandler()
		{
			// The checkmark is set before the event is raised, so listeners see the new selection
			// already shown.
			SelectEng();

			OnSelectEng();
		}

		private void OnSelectGrHandler()
		{
			SelectGr();

			OnSelectGr();
		}
	}
}
