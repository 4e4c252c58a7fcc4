// Stand-in for the AdMob ad plug-in: no ad network is reached. It prints what it would show and
// keeps the banner's state.
using System;

public class AVAdMobManager {
	public static AVAdMobManager Instance { get; } = new AVAdMobManager();

	bool bannerShowing;

	public bool IsAdvertShowing() => bannerShowing;

	public void ShowBanner() {
		bannerShowing = true;
		Console.WriteLine("AdMob: banner shown");
	}

	public void HideBanner() {
		bannerShowing = false;
		Console.WriteLine("AdMob: banner hidden");
	}

	public void ShowAbMobIntersitial() => Console.WriteLine("AdMob: interstitial shown");
}
