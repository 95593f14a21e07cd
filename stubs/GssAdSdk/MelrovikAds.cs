// Stand-in for the ad and analytics service: prints what was logged or asked; no ad is ever shown.
using System;

namespace GssAdSdk
{
	public static class MelrovikAds
	{
		public static void logScreen (string screen)
		{
			Console.WriteLine ("logScreen: " + screen);
		}

		public static void getInterestitial (string placement)
		{
			Console.WriteLine ("interstitial asked: " + placement);
		}

		public static void destroyBanners ()
		{
		}
	}
}
