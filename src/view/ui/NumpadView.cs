using System;

namespace calrabex.view.ui
{
	/// <summary>
	/// On-screen keypad; its buttons call OnKeyClick with their key.
	/// </summary>
	public class NumpadView : BaseView
	{
		public event Action<string> OnUserInput;


		public void OnKeyClick(string key)
		{
			OnUserInput?.Invoke(key);
		}
	}
}
