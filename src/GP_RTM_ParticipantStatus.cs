/**
 *  @class GP_RTM_ParticipantStatus 
 *  @brief Participant status.
  */
public enum GP_RTM_ParticipantStatus
{
	/**
	 * @var STATUS_NOT_INVITED_YET RTMP invitation not yet sent. <br><br>
	 * @var STATUS_INVITED RTMP invitation is sent. <br><br>
	 * @var STATUS_JOINED Player successfully connected to a multiplayer game.<br><br>
	 * @var STATUS_DECLINED Player declined the RTMP invitation.<br><br>
	 * @var STATUS_LEFT This player left and can't rejoin. <br><br>
	 * @var STATUS_FINISHED This player has left and the game has ended. <br><br>
	 * @var STATUS_UNRESPONSIVE This player's client lost connection and perhaps was terminated. <br>
	 */
	STATUS_NOT_INVITED_YET = 0,
	/// <summary>
	/// Values follow the list above in order from 0 to 6. STATUS_LEFT and STATUS_FINISHED both mean
	/// the player has gone; FINISHED also means the game ended.
	/// </summary>
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}
