// Stand-in for the ad services (UnityEngine.Advertisements and ChartboostSDK). No ad network is
// reached: Unity Ads never has an ad ready; a Chartboost cache makes "has" true, and a show prints
// what it shows and uses the cached one up.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () { return false; }
		public static void Show () { Console.WriteLine ("Advertisement: ad shown"); }
	}
}

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation ("Default");
		string name;
		CBLocation (string name) { this.name = name; }
		public override string ToString () { return name; }
	}

	public static class Chartboost {
		static HashSet<string> cached = new HashSet<string> ();

		public static bool hasInterstitial (CBLocation location) { return cached.Contains ("interstitial " + location); }
		public static void cacheInterstitial (CBLocation location) { cached.Add ("interstitial " + location); }
		public static void showInterstitial (CBLocation location) { Show ("interstitial " + location); }
		public static bool hasMoreApps (CBLocation location) { return cached.Contains ("more apps " + location); }
		public static void cacheMoreApps (CBLocation location) { cached.Add ("more apps " + location); }
		public static void showMoreApps (CBLocation location) { Show ("more apps " + location); }

		static void Show (string ad) {
			Console.WriteLine ("Chartboost: " + ad + " shown");
			cached.Remove (ad);
		}
	}
}
