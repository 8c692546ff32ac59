namespace calrabex
{
	/// <summary>
	/// App screen states; CLOSE comes first, so it is the default before any change.
	/// </summary>
	public enum GameStates
	{
		CLOSE,
		INIT,
		START,
		SEX,
		HEIGHT,
		WEIGHT,
		WAIST,
		NECK,
		HIP,
		MAIN,
		MENU,
		HELP,
		ABOUT,
		UPGRADE
	}
}
