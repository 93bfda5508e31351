using UnityEngine;

// A price list; its items (ScrollerItem) report taps through it.
public class Scroller : MonoBehaviour {
	public event System.Action<ScrollerItem> SelectedItem_EventListener;

	public void SelectItem (ScrollerItem item) {
		if (SelectedItem_EventListener != null) SelectedItem_EventListener(item);
	}
}
