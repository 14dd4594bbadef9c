/// <summary>
///   Result of an in-app billing operation.
/// </summary>
public enum GADInAppResolution
{
	/// <summary>
	///   The last operation succeeded.
	/// </summary>
	RESOLUTION_SUCCESS = 0,
	/// <summary>
	///   The last operation failed
	/// </summary>
	RESOLUTION_FAILURE = 1,
	/// <summary>
	///   Failure to find the given in-app product.
	/// </summary>
	RESOLUTION_INVALID_PRODUCT = 2,
	/// <summary>
	///   The request was cancelled by the user.
	/// </summary>
	RESOLUTION_CANCELLED = 3

}
