/// <summary>
///     Allowed keys used for {@link GPCloudSave.UpdateState}" method.
/// </summary>
public static class GoogleCloudSlot
{

	/// <summary>
	///     The slot for key 0.
	/// </summary>
	public const int SLOT_0 = 0;

	/// <summary>
	///     The slot for key 1.
	/// </summary>
	public const int SLOT_1 = 1;

	/// <summary>
	///     The slot for key 2.
	/// </summary>
	public const int SLOT_2 = 2;

	/// <summary>
	///     The slot for key 3.
	/// </summary>
	public const int SLOT_3 = 3;

}
