/// <summary>
///  Request types.
/// </summary>
public enum GPGameRequestType
{
	/// <summary>
	///     Look at GPGameRequestType.TYPE_GIFT.
	/// </summary>
	TYPE_GIFT = 1,

	/// <summary>
	///     Look at GPGameRequestType.TYPE_WISH.
	/// </summary>
	TYPE_WISH = 2
}
