namespace calrabex.vo
{
	/// <summary>
	/// Input range and default value of a measurement.
	/// </summary>
	public class ThresholdVO
	{
		public float Min { get; set; }

		public float Max { get; set; }

		public float Default { get; set; }
	}
}
