// Stand-in for the ad service: it prints what it was asked and shows no ad.
using System;

public static class AdSDK {

	public static void ShowIntersisialAd() {
		Console.WriteLine("interstitial ad");
	}

	public static void SendEvent(string name) {
		Console.WriteLine("event " + name);
	}
}
