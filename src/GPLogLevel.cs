/// <summary>
///     Levels of debug messages.
/// </summary>
public enum GPLogLevel
{
	/// <summary>
	/// Log level <b> VERBOSE </b>..
	/// </summary>
	VERBOSE,

	/// <summary>
	/// Log level <b> INFO </b>..
	/// </summary>
	INFO,

	/// <summary>
	/// Log level <b> WARNING </b>..
	/// </summary>
	WARNING,

	/// <summary>
	/// Log level <b> ERROR </b>..
	/// </summary>
	ERROR
}
