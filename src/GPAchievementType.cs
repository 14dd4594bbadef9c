using System;

/// <summary>
///     Type of the achievement.
/// </summary>
public enum GPAchievementType
{
	/// <summary>
	///     Indicates that the achievement is standard. This type of achievement may be either in
	///     STATE_LOCKED or STATE_UNLOCKED.
	/// </summary>
	TYPE_STANDARD = 0,

	/// <summary>
	///     Indicates that the achievement is incremental. This type of achievement may be in STATE_HIDDEN, STATE_REVEALED or
	///     STATE_UNLOCKED. This type of achievement must also have a valid completion steps value greater than zero.
	/// </summary>
	TYPE_INCREMENTAL = 1
}
