// ActivityResultCodes.java from Google Play game services SDK

/// <summary>
///   ActivityResultCodes.java from Google Play game services SDK
/// </summary>
public enum AdroidActivityResultCodes
{
	/// <summary>
	/// ActivityResultCodes.java from Google Play game services SDK
	/// </summary>
	RESULT_OK = -1,

	/// <summary>
	/// ActivityResultCodes.java from Google Play game services SDK
	/// </summary>
	RESULT_CANCELED = 0,

	/// <summary>
	/// ActivityResultCodes.java from Google Play game services SDK
	/// </summary>
	RESULT_FIRST_USER = 1
}
