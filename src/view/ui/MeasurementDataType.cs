namespace calrabex.view.ui
{
	/// <summary>
	/// Kind of value an input edits; FT_IN is a length entered as feet and inches in imperial.
	/// </summary>
	public enum MeasurementDataType
	{
		Length,
		Weight,
		FT_IN
	}
}
