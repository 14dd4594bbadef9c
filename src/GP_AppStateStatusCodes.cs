/// <summary>
/// Status codes that are returned by the methods related with Cloud Save
/// </summary>
public enum GP_AppStateStatusCodes
{
	/// <summary>
	///     Status code indicating a successful operation.
	/// </summary>
	STATUS_OK = 0,

	/// <summary>
	///     Status code indicating an internal error on the server.
	/// </summary>
	STATUS_INTERNAL_ERROR = 1,

	/// <summary>
	///     Status code indicating that the method was called before asynchronous setup was complete.
	/// </summary>
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,

	/// <summary>
	///     Status code indicating the instance of data is out of date.
	/// </summary>
	STATUS_NETWORK_ERROR_STALE_DATA = 3,

	/// <summary>
	///     Status code indicating no data could be found.
	/// </summary>
	STATUS_NETWORK_ERROR_NO_DATA = 4,

	/// <summary>
	///     Status code indicating the operation failed but will be retried at
	///     a later time.
	/// </summary>
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,

	/// <summary>
	///     Status code indicating the operation failed".
	/// </summary>
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,

	/// <summary>
	///     Status code indicating the operation failed due to developer
	///     error.
	/// </summary>
	STATUS_DEVELOPER_ERROR = 7,

	/// <summary>
	///     Status code indicating that an operation was interrupted
	///     (cancelled).
	/// </summary>
	STATUS_INTERRUPTED = 14,

	/// <summary>
	///     Status code indicating that an operation timed out.
	/// </summary>
	STATUS_TIMEOUT = 15,

	// Status codes for writes

	/// <summary>
	///     Status code indicating the local copy of the state was out of date
	///     on a write attempt.When this happens, the set is rejected and ignored
	///     by the system.
	///     The expectation is for the app to call LoadasState(key) and process
	///     the returned state and conflicts. Calling updateState() should
	///     resolve the conflict and the app can then retry the write.
	/// </summary>
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,


	/// <summary>
	///     Status code indicating when a write fails due to global quota exceeded.
	///     Clients should not attempt to re-upload information when this is triggered
	///     and consider storing the state in a smaller format.
	/// </summary>
	STATUS_WRITE_SIZE_EXCEEDED = 2001,


	// Status codes for fetch operations

	/// <summary>
	///     Status code indicating a specific key was not found during a fetch. This
	///     is only returned when versions are not properly stored in the system. This
	///     case is used to catch data integrity issues in the system. The recommeded
	///     action for the app to take is to attempt to re-upload the key.
	/// </summary>
	STATUS_STATE_KEY_NOT_FOUND = 2002,


	/// <summary>
	///     Status code indicating indicating that too many keys are stored in the app state system.  When
	///     this happens, the client should clear out some of the stored keys or perform
	///     other housekeeping within the app.
	/// </summary>
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003



}
