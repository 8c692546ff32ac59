using System;
using UnityEngine;
using UnityEngine.UI;

namespace calrabex.view.ui.menu
{
	/// <summary>
	/// Menu entry with a title, a value text and a button that raises OnClick.
	/// </summary>
	public class MenuItemView : MonoBehaviour
	{
		public event Action OnClick;

		public Text Title
		{
			get => title;
		}

		public Text Value
		{
			get => value;
		}

		[SerializeField]
		private Text title;

		[SerializeField]
		private Text value;

		[SerializeField]
		private Button button;


		private void Awake()
		{
			button.onClick.AddListener(OnButtonClick);
		}

		private void OnButtonClick()
		{
			OnClick?.Invoke();
		}
	}
}
