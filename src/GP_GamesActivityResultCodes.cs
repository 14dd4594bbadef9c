// GamesActivityResultCodes.java from Google Play game services SDK
/// <summary>
/// A set of constants for the result of starting an activity.
/// See <code> GPGManager::ShowWaitingRoom(int, int) </code>
/// and <code> ShowPlayerSelectUI(int, int, bool) </code>
/// and <code> ShowRequestInboxUI(int,int)) </code>.
/// 
/// <para>These values are specific to games and are in addition to the
/// <code> AndroidActivityResultCodes </code>.</para>
/// </summary>
public enum GP_GamesActivityResultCodes
{
    /// <summary>
    /// Placeholder for info about activity usage.
    /// </summary>
    RESULT_OK = (int)AdroidActivityResultCodes.RESULT_OK,

    /// <summary>
    /// Placeholder for info about activity usage.
    /// </summary>
    RESULT_CANCELED = (int)AdroidActivityResultCodes.RESULT_CANCELED,

    /// <summary>
    /// Placeholder for info about activity usage.
    /// </summary>
    RESULT_FIRST_USER = (int)AdroidActivityResultCodes.RESULT_FIRST_USER,
    /// <summary>
    /// Game-specific codes start at 10001, clear of the base results -1, 0 and 1 reused above. Keep
    /// every value unique, because results are told apart by number alone.
    /// </summary>
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED = 10002,
    RESULT_LICENSE_FAILED = 10003,
    RESULT_APP_MISCONFIGURED = 10004,
    /// <summary>
    /// Normal end of the waiting room operation (valid returned result after waiting room is over).
    /// </summary>
    RESULT_LEFT_ROOM = 10005,
    /// <summary>
    /// Network condition isn't stable enough to proceed with the request.
    /// </summary>
    RESULT_NETWORK_FAILURE = 10006,
    /// <summary>
    /// These continue the same sequence. A new code needs the next unused number above 10008.
    /// </summary>
    RESULT_SEND_REQUEST_FAILED = 10007,
    RESULT_INVALID_ROOM = 10008
}
