using strange.extensions.context.impl;

namespace calrabex
{
	/// <summary>
	/// The scene's root: the app's ContextView, which makes the MainContext when it wakes.
	/// </summary>
	public class MainRoot : ContextView
	{
		private void Awake()
		{
			context = new MainContext(this);
		}
	}
}
