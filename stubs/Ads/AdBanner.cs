// Stand-in for the ad service: a banner holds its size and whether it is shown; nothing is
// fetched or drawn. Compiled into the game (src/Game.csproj), since GADBannerSize is the game's.

public class AdBanner {
	public GADBannerSize size;
	public bool isShown;
	
	public AdBanner (GADBannerSize size) {
		this.size = size;
	}
	
	public void Show () {
		isShown = true;
	}
	
	public void Hide () {
		isShown = false;
	}
}
