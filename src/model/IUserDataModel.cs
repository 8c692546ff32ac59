namespace calrabex.model
{
	/// <summary>
	/// The user's answers and the calculated fat.
	/// </summary>
	public interface IUserDataModel
	{
		string Sex { get; set; }

		float Height { get; set; }

		float Weight { get; set; }

		float Waist { get; set; }

		float Neck { get; set; }

		float Hip { get; set; }

		float Fat { get; set; }
	}
}
