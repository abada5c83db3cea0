/*
 * Stand-in for the phone plugin of the store. The store is the phone's and is not here: it
 * answers that no payment can be made, and a product request prints one line.
 */
using System;

public class StoreKitBinding {
	static bool paymentsAllowed = false;

	public static bool canMakePayments() {
		return paymentsAllowed;
	}
	public static void requestProductData(string productIdentifiers) {
		Console.WriteLine("[phone] store product request " + productIdentifiers);
	}
}
