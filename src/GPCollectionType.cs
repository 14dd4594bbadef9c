/// <summary>
///    Collection types returned with leaderboard scores
/// </summary>
public enum GPCollectionType
{
	/// <summary>
	///     Represents the global leaderboard collection.
	/// </summary>
	GLOBAL = 0,


	/// <summary>
	///     Represents the collection of friends of the current player.
	/// </summary>
	FRIENDS = 1

}
