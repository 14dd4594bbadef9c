/// <summary>
///  Represent delivery methods (calling SendReliableMessage or SendUnreliableMessage)
/// </summary>
public enum GP_RTM_PackageType
{
	/// <summary>
	///   Represents the delivery via SendReliableMessage method.
	/// </summary>
	RELIABLE = 0,
	/// <summary>
	///   Represents the delivery via SendUnreliableMessage method.
	/// </summary>
	UNRELIABLE = 1
}
