/*
 * Holds the user's sex, body measurements and fat value as plain settable properties. The context
 * binds it as a singleton, so every injected consumer reads and writes the same instance.
 */
namespace calrabex.model
{
	public class UserDataModel : IUserDataModel
	{
		public UserDataModel()
		{
		}


		public string Sex
		{
			get;
			set;
		}


		public float Height
		{
			get;
			set;
		}


		public float Weight
		{
			get;
			set;
		}


		public float Waist
		{
			get;
			set;
		}


		public float Neck
		{
			get;
			set;
		}


		public float Hip
		{
			get;
			set;
		}


		public float Fat
		{
			get;
			set;
		}


		private void UpdateMeasurementValues( string system )
		{
			if(system == "metric")
			{
			}
			else
			{
			}
		}


		private void ConvertToMetric()
		{
		}


		private void ConvertToImperial()
		{
		}
	}
}
