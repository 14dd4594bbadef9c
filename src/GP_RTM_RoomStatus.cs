/**
 *  @class GP_RTM_RoomStatus 
 *  @brief Room status.
 */
	/**
	 * @var ROOM_VARIANT_DEFAULT Room status is unknown or default.<br><br>
	 * @var ROOM_STATUS_INVITING RTMP is in the stage of inviting particopants. <br><br>
	 * @var ROOM_STATUS_AUTO_MATCHING RTMP is in the stage of auto-matching particopants (does not apply to the player-initiated games).<br><br>
	 * @var ROOM_STATUS_CONNECTING RTMP is in the stage of connecting particopants.<br><br>
	 * @var ROOM_STATUS_ACTIVE All particopants are successfully connected.<br><br>
	 */
public enum GP_RTM_RoomStatus
{
	/// <summary>
	/// The unknown state is -1, so an unset GP_RTM_RoomStatus value reads as ROOM_STATUS_INVITING.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}
