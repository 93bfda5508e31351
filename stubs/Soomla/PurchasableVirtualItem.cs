// Stand-in for the Soomla billing service (outside code, not rebuilt): a purchasable item, known by its id.
namespace Soomla.Store {
	public class PurchasableVirtualItem {
		public string ID;
		public PurchasableVirtualItem (string id) { ID = id; }
	}
}
