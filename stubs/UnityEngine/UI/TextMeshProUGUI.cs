// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI: a UI text.
using UnityEngine.UI;

namespace TMPro
{
	public class TextMeshProUGUI : Graphic
	{
		public string text { get; set; } = string.Empty;
	}
}
