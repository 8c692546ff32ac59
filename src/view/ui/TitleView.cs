/*
 * View adding nothing to BaseView's Init and show or hide.
 */
namespace calrabex.view.ui
{
	public class TitleView : BaseView
	{
	}
}
