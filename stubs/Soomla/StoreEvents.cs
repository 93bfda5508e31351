// Stand-in for the Soomla billing service (outside code, not rebuilt): its purchase event, raised only by a test's own call.
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
	}
}
