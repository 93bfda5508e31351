// A store product: its id and the cash or gold points it gives.
public class StoreProduct {
	public string pid;
	public int points;

	public StoreProduct (string pid, int points) {
		this.pid = pid;
		this.points = points;
	}
}
