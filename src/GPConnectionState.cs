/**
 *  @class GPConnectionState 
 *  @brief  State of the current player's connection to the games services. 
 *  
 *  @par
 *  GetConnectionState() method from <code> GooglePlayConnection </code> class.<br>
  */
public enum GPConnectionState :int
{
	/**
	 * @var  STATE_UNCONFIGURED  State indicating that the SDK was incorrectly configured.<br><br>
	 * @var  STATE_DISCONNECTED  State indicating that the connection is currently disconnected.<br><br>
	 * @var  STATE_CONNECTING  State indicating that the client is attempting to establish a connection.<br><br>
	 * @var  STATE_CONNECTED  State indicating that a connection is currently open.<br><br>
	  */
	STATE_UNCONFIGURED = 0,
	/// <summary>
	/// STATE_UNCONFIGURED is 0, so an unset value reads as misconfigured rather than disconnected.
	/// Only STATE_CONNECTED means a connection is open.
	/// </summary>
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}
