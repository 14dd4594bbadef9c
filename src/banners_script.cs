using UnityEngine;

/// <summary>
/// The top and middle banner ads of a level. The keys bought by turn_off_banners_script keep them
/// hidden: "top_banner_disabled" both, "middle_banner_disabled" the middle one.
/// </summary>
public class banners_script : MonoBehaviour {
	
	public AdBanner topBanner = new AdBanner(GADBannerSize.SMART_BANNER);
	public AdBanner middleBanner = new AdBanner(GADBannerSize.MEDIUM_RECTANGLE);
	
	public void ShowBanners () {
		bool topDisabled = PlayerPrefs.GetInt("top_banner_disabled", 0)!=0;
		bool middleDisabled = PlayerPrefs.GetInt("middle_banner_disabled", 0)!=0;
		if(!topDisabled){
			topBanner.Show();
		}
		if(!topDisabled && !middleDisabled){
			middleBanner.Show();
		}
	}
	
	public void HideBanners () {
		topBanner.Hide();
		middleBanner.Hide();
	}
}
