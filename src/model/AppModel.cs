/*
 * Plain settable holder for the measurement system, locale and version strings.
 */
namespace calrabex.model
{
	public class AppModel : IAppModel
	{
		public AppModel()
		{
		}


		public string MsrtSystem
		{
			get;
			set;
		}


		public string Locale
		{
			get;
			set;
		}


		public string Version
		{
			get;
			set;
		}
	}
}
