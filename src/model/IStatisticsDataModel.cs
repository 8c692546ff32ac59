using calrabex.vo;

namespace calrabex.model
{
	/// <summary>
	/// Statistics tables and the measurement ranges taken from them.
	/// </summary>
	public interface IStatisticsDataModel
	{
		void InitMaleData();

		void InitFemaleData();

		ThresholdVO GetWeightThresold( string sex, float height );

		ThresholdVO GetWaistThresold( string sex, float height, float weight );

		ThresholdVO GetNeckThresold( string sex, float height, float weight, float waist );

		ThresholdVO GetHipThresold( string sex, float height, float weight, float waist );
	}
}
