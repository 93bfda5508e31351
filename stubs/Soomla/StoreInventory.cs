// Stand-in for the Soomla billing service (outside code, not rebuilt): a buy is asked but never paid.
using UnityEngine;

namespace Soomla.Store {
	public static class StoreInventory {
		public static void BuyItem (string itemId) {
			Debug.Log("Billing: purchase of " + itemId + " asked; billing not available here, no purchase made");
		}
	}
}
