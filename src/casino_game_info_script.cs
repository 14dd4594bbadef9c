using UnityEngine;

/// <summary>
/// Holds the casino's ticks ("tick_count") and coins ("antal_count").
/// </summary>
public class casino_game_info_script : MonoBehaviour {
	
	public int GetTick () {
		return PlayerPrefs.GetInt("tick_count", 0);
	}
	
	public void DecTick (int tickCount) {
		PlayerPrefs.SetInt("tick_count", GetTick()-tickCount);
	}
	
	/// <summary>
	/// A negative count adds: a win pays DecAntal(-40).
	/// </summary>
	public void DecAntal (int antalCount) {
		PlayerPrefs.SetInt("antal_count", PlayerPrefs.GetInt("antal_count", 0)-antalCount);
	}
}
