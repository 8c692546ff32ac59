namespace calrabex.model
{
	/// <summary>
	/// App-wide settings: measurement system, locale and version.
	/// </summary>
	public interface IAppModel
	{
		string MsrtSystem { get; set; }

		string Locale { get; set; }

		string Version { get; set; }
	}
}
