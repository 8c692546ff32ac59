namespace calrabex.view.ui
{
	/// <summary>
	/// The main screen's numeric input.
	/// </summary>
	public class CombineNumInputWithCell : CombineNumInputView
	{
	}
}
