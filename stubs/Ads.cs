// Stand-in for the ad network's plugin (AdsManager, MBanner). No ad network can be reached here,
// so no ad is ever shown: an interstitial closes at once, and a banner only has a height.

public class AdsManager {
	static AdsManager _instance;

	public static AdsManager Instance {
		get {
			if (_instance == null) _instance = new AdsManager();
			return _instance;
		}
	}

	/// Set before an interstitial that is shown on the way out: the player quits when it closes.
	public bool exitAds;

	public void ShowInterstitial() {
		if (exitAds) UnityEngine.Application.Quit();
	}
}

public class MBanner {
	/// The banner's height in screen pixels, set by resize().
	public static float height;

	/// A smart banner's height for the current screen: 32, 50 or 90 pixels by the screen's height.
	public static void resize() {
		int screen = UnityEngine.Screen.height;
		height = screen <= 400 ? 32 : screen <= 720 ? 50 : 90;
	}
}
