/**
 *  @class GP_RTM_MessageType 
 *  @brief Represent delivery methods for sending messages
 */	
public enum GP_RTM_MessageType
{
	/// <summary>
	///   Reliable delivery. Guarantees delivery or the error notification.
	/// </summary>
	Reliable = 0,

	/// <summary>
	///   Unreliable delivery. Faster, but doesn't guarantee delivery or error notification.
	/// </summary>
	Unreliable = 1
}
