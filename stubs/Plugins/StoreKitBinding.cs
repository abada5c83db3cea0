/*
 * Stand-in for the phone plugin of the store. The store is the phone's and is not here: it
 * answers that no payment can be made (only test code allows payments). A product request is
 * answered with the products asked for; a purchase succeeds only while payments are allowed,
 * else it fails. The answers come a frame later through the plugin's object in the
 * scene, StoreKitManager, which hands them on to the game's listeners. Each call and each answer
 * prints one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoreKitBinding {
	static bool paymentsAllowed = false;

	public static bool canMakePayments() {
		return paymentsAllowed;
	}
	public static void requestProductData(string productIdentifiers) {
		Console.WriteLine("[phone] store product request " + productIdentifiers);
		StoreKitManager.Answer(() => StoreKitManager.instance.ProductListReceived(productIdentifiers.Split(',')));
	}
	public static void purchaseProduct(string productIdentifier, int quantity) {
		Console.WriteLine("[phone] store purchase " + productIdentifier + " x " + quantity);
		string error = paymentsAllowed ? null : "payments are not allowed";
		StoreKitManager.Answer(() => StoreKitManager.instance.PurchaseAnswered(productIdentifier, error));
	}
}

public class StoreKitProduct {
	public string productIdentifier;
}

/// <summary>
/// The plugin's object in the scene, to which the phone sends the store's answers.
/// </summary>
public class StoreKitManager : MonoBehaviour {
	public static StoreKitManager instance;
	public event Action<List<StoreKitProduct>> productListReceived;
	public event Action<string> purchaseSuccessful;
	public event Action<string> purchaseFailed;
	List<Action> answers = new List<Action>();

	void Awake() {
		instance = this;
	}
	void Update() {
		List<Action> now = answers;
		answers = new List<Action>();
		foreach (Action answer in now) answer();
	}
	/// <summary>
	/// On the next frame, while the scene holds this object.
	/// </summary>
	internal static void Answer(Action answer) {
		if (instance) instance.answers.Add(answer);
	}
	internal void ProductListReceived(string[] productIdentifiers) {
		Console.WriteLine("[phone] store products " + string.Join(",", productIdentifiers));
		if (productListReceived != null) productListReceived(productIdentifiers.Select(p => new StoreKitProduct { productIdentifier = p }).ToList());
	}
	internal void PurchaseAnswered(string productIdentifier, string error) {
		Console.WriteLine("[phone] store purchase of " + productIdentifier + (error == null ? " succeeded" : " failed: " + error));
		if (error == null && purchaseSuccessful != null) purchaseSuccessful(productIdentifier);
		if (error != null && purchaseFailed != null) purchaseFailed(error);
	}
}
