namespace calrabex.helper
{
	/// <summary>
	/// One translation; field names match the keys of the locale JSON, since JsonUtility maps by
	/// name.
	/// </summary>
	[System.Serializable]
	public class LocalizationItem
	{
		public string key;
		public string value;
	}
}
