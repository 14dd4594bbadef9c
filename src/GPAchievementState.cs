/**
 *  @class GPAchievementState 
 *  @brief State of the achievement.
 * 
 *  @see {@link GPAchievement.GetState()}
 */
public enum GPAchievementState
{
	/// <summary>
	///     Indicates that the achievement is currently unlocked for the player.
	/// </summary>
	STATE_UNLOCKED = 0,


	/// <summary>
	///     Indicates that the achievement is visible to the player even if it is not unlocked yet.
	/// </summary>
	STATE_REVEALED = 1,

	/// <summary>
	///     Indicates that the achievement is completely hidden from the player and will
	///     only appear after it is unlocked.
	/// </summary>
	STATE_HIDDEN = 2

}
