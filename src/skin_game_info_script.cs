/*
 * Keeps the stored antal_count for the skin screen. Start loads it and plays or stops music
 * according to the sound_enable flag. The first unpaused frame shows the count and itemPrice
 * through number_script. After that, the stored value is re-read once per second and redisplayed
 * when it has changed, and DecAntal subtracts a price and stores the result.
 */
using UnityEngine;

public class skin_game_info_script : MonoBehaviour {

private game_pause_script pause;
private int antal;

public int itemPrice;

public number_script antalCountOb;

public number_script itemPriceOb;

private bool init;

public AudioSource music;
// Use this for initialization
void Start ()
{ 
pause = GameObject.FindGameObjectWithTag("pause")
.GetComponent<game_pause_script>();

antal = PlayerPrefs.GetInt("antal_count",0);

// music init
string str = "sound_enable";

	bool checking = PlayerPrefs.GetInt(str,0)!=0;

	if (checking)
	{
	
		music.audio.Play();
	}
	else
	{
		music.audio.Stop();
	}

}

private float updateCounter;
private float updateTime = 1;

// Update is called once per frame
	void Update ()
	{
	if (!pause.enable)
		{
	if (!init)
	{
	antalCountOb.SetNumber(antal);
	antalCountOb.ShowNum();

	itemPriceOb.SetNumber(itemPrice);
	itemPriceOb.ShowNum();
	
	init = true;
	}
	else
	{
	if (updateCounter < updateTime)
	updateCounter += Time.deltaTime;
	else
	{
	updateCounter = 0;
	
	int newCount = PlayerPrefs.GetInt("antal_count",0);
	
	if (newCount != antal)
	{
	antal = newCount;
	
	PlayerPrefs.SetInt("antal_count",antal);
	antalCountOb.SetNumber(antal);		
	}
	}
	
	}
		}
	}
	
	// Decrease antal
	
	public void DecAntal(int antalCount)
	{
	// There is no lower bound here; callers compare GetAntal with the price first.
	antal -= antalCount;
	antalCountOb.SetNumber(antal);
	
	PlayerPrefs.SetInt("antal_count",antal);
	}
	
	public int GetAntal()
	{
	return antal;
	}
}
