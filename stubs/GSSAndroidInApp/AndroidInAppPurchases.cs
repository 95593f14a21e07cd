// Stand-in for the in-app store: it always answers unpaid and never calls the listener back.
using System;

namespace GSSAndroidInApp
{
	public interface IinAppPurchaseEvents
	{
		void PurchaseSuccessful (string id);
	}

	public static class AndroidInAppPurchases
	{
		public static void PurchaseItem (string id, IinAppPurchaseEvents listener)
		{
			Console.WriteLine ("purchase of " + id + " was not completed");
		}
	}
}
