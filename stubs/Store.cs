// Stand-in for the iOS purchase plugin (outside code, billing not rebuilt): a buy is never paid; only a test's own call raises the event.
using System;
using UnityEngine;

public class Store : MonoBehaviour {
	public Action<string> OnSuccessfullPurchaseEvent;

	public void BuyProduct (string productId) {
		Debug.Log("Billing: purchase of " + productId + " asked; billing not available here, no purchase made");
	}
}
