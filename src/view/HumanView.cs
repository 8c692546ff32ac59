using UnityEngine;

namespace calrabex.view
{
	/// <summary>
	/// The human model: a male or female model, drawn solid or as wireframe.
	/// </summary>
	public class HumanView : BaseView
	{
		[SerializeField]
		private GameObject male;

		[SerializeField]
		private GameObject female;

		[SerializeField]
		private GameObject solid;

		[SerializeField]
		private GameObject wireframe;

		private bool isWireframe;


		/// <summary>
		/// "m" shows the male model; any other value shows the female one.
		/// </summary>
		public void UpdateSex(string sex)
		{
			Debug.Log("HumanView::UpdateSex " + sex);

			male.SetActive(sex == "m");
			female.SetActive(sex != "m");
		}

		public void ToggleWireframe()
		{
			isWireframe = !isWireframe;

			Debug.Log("HumanView::ToggleWireframe " + isWireframe);

			wireframe.SetActive(isWireframe);
			solid.SetActive(!isWireframe);
		}
	}
}
