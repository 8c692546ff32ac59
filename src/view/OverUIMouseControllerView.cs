/*
 * View adding nothing to BaseView's Init and show or hide.
 */
namespace calrabex.view
{
	public class OverUIMouseControllerView : BaseView
	{
	}
}
