/// <summary>
///     Time span definition for loading scores from the server. It is used by lots of
///     methods associated with leaderboards.
/// </summary>
public enum GPBoardTimeSpan
{
	/// <summary>
	///     Represents a query across all time.
	/// </summary>
	ALL_TIME = 2,


	/// <summary>
	///     Represents a query for the past week.
	/// </summary>
	WEEK = 1,


	/// <summary>
	///     Represents a query for today only.
	/// </summary>
	TODAY = 0

}
