// Stand-in for the AdMob Android plug-in, an ad service that is not rebuilt here: each call writes one line
// saying what it would show.
using System;

public enum AdMobAndroidAd { phone320x50 }

public enum AdMobAdPlacement { BottomCenter }

public class AdMobAndroid {
	public static void init (string adUnitId) {
		Console.WriteLine ("[ad] AdMob started for " + adUnitId);
	}
	public static void createBanner (AdMobAndroidAd ad, AdMobAdPlacement placement) {
		Console.WriteLine ("[ad] a " + ad + " banner would show at " + placement);
	}
	public static void destroyBanner () {
		Console.WriteLine ("[ad] the banner would close");
	}
	public static void requestInterstital (string adUnitId) {
		Console.WriteLine ("[ad] a full-screen ad would load for " + adUnitId);
	}
	public static void displayInterstital () {
		Console.WriteLine ("[ad] a full-screen ad would show");
	}
}
