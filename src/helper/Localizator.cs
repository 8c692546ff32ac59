using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace calrabex.helper
{
	/// <summary>
	/// Translations of the current locale, loaded from the resource named after the locale, e.g.
	/// "en" or "de".
	/// </summary>
	public static class Localizator
	{
		private static Dictionary<string, string> translations = new Dictionary<string, string>();


		/// <summary>
		/// Loads the locale's translations and makes its culture the current one, so numbers
		/// format and parse as that language writes them.
		/// </summary>
		public static void Setup( string locale )
		{
			string json = Resources.Load<TextAsset>( locale ).text;
			LocalizationData data = JsonUtility.FromJson<LocalizationData>( json );

			translations = new Dictionary<string, string>();
			foreach(LocalizationItem item in data.items)
			{
				translations[item.key] = item.value;
			}

			CultureInfo.CurrentCulture = new CultureInfo( locale );
		}


		/// <summary>
		/// A key without translation, or a null key, gives an empty string.
		/// </summary>
		public static string GetByKey( string key )
		{
			string value;
			if(key != null && translations.TryGetValue( key, out value ))
			{
				return value;
			}

			return string.Empty;
		}
	}
}
