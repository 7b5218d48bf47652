// Stands in for the app store's billing (in-app purchases): product prices and purchases. It answers
// unpaid, always; only test code may switch it to paid (TestPaid). Each request prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Tests")]

public static class Store
{
	public static bool TestPaid { get; internal set; }

	// The price list as set up in the store's console.
	static readonly Dictionary<string, string> prices = new Dictionary<string, string> {
		{ "coins_small", "$0.99" },
		{ "coins_medium", "$2.99" },
		{ "coins_big", "$4.99" },
		{ "no_ads", "$1.99" },
		{ "double_coins", "$2.99" },
		{ "double_coins_no_ads", "$3.99" },
		{ "promo_pack", "$4.99" }
	};

	public static void Initialize (string[] productIds, Action onReady)
	{
		Host.Out.WriteLine ("Store: initialize " + string.Join (", ", productIds));
		onReady ();
	}

	public static string GetLocalizedPrice (string productId)
	{
		string price;
		return prices.TryGetValue (productId, out price) ? price : string.Empty;
	}

	public static void Purchase (string productId, Action<bool> onResult)
	{
		bool paid = TestPaid;
		Host.Out.WriteLine ("Store: purchase " + productId + (paid ? " paid" : " unpaid"));
		onResult (paid);
	}
}
