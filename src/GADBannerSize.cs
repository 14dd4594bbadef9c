/// <summary>
///    The publisher specifies the ad size in the layout xml.
/// </summary>
public enum GADBannerSize
{
	/// <summary>
	///     Phone and Tablet sizes were specified
	/// </summary>
	BANNER = 1,


	/// <summary>
	///     Ad will be sized according to the device target: 320x50 for phones
	///     and 728x90 for tablets.
	/// </summary>
	SMART_BANNER = 2,

	/// <summary>
	///      Tablet size 468x60 only.
	/// </summary>
	FULL_BANNER = 3,

	/// <summary>
	///      Tablet size 728x90 only.
	/// </summary>
	LEADERBOARD = 4,

	/// <summary>
	///      300x250 size for phones and tablets.
	/// </summary>
	MEDIUM_RECTANGLE = 5

}
