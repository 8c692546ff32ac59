/*
 * A menu item whose selected state is whether its checkmark object is active.
 */
using UnityEngine;

namespace calrabex.view.ui.menu
{
	public class MenuSubitemView : MenuItemView
	{
		public bool IsSelected
		{
			set => checkmark.SetActive(value);
			get => checkmark.activeSelf;
		}

		[SerializeField]
		private GameObject checkmark;
	}
}
