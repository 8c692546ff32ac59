namespace calrabex.helper
{
	/// <summary>
	/// Content of a locale JSON: {"items":[{"key":"...","value":"..."}]}.
	/// </summary>
	[System.Serializable]
	public class LocalizationData
	{
		public LocalizationItem[] items;
	}
}
