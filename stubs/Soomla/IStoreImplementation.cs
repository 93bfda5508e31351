// Stand-in for the Soomla billing service (outside code, not rebuilt): its store interface, used only as a field type.
namespace Soomla.Store {
	public interface IStoreImplementation {
	}
}
