using System.Collections.Generic;
using UnityEngine.UI;
using calrabex.helper;

namespace calrabex.view
{
	/// <summary>
	/// View with translated texts: the content a text has when it is marked is its translation
	/// key.
	/// </summary>
	public abstract class BaseUIView : BaseView
	{
		private Dictionary<Text, string> localizedTexts = new Dictionary<Text, string>();


		public override void Init()
		{
			base.Init();

			SetupLocalization();
		}

		/// <summary>
		/// Sets every marked text to the translation of its key.
		/// </summary>
		public virtual void Localize()
		{
			foreach (KeyValuePair<Text, string> pair in localizedTexts)
			{
				pair.Key.text = Localizator.GetByKey(pair.Value);
			}
		}


		/// <summary>
		/// Marks the texts that Localize translates.
		/// </summary>
		protected abstract void SetupLocalization();

		protected void MarkForLocalization(Text text)
		{
			localizedTexts[text] = text.text;
		}
	}
}
