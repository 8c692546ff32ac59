namespace calrabex.model
{
	/// <summary>
	/// Current screen state with a history to step back.
	/// </summary>
	public interface IStatesModel
	{
		GameStates CurState { get; }

		void ChangeState( GameStates newState );

		void Back();
	}
}
