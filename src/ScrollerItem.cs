using UnityEngine;

// An item of a price list, named after its store product; a tap selects it through the Scroller above it.
public class ScrollerItem : MonoBehaviour {
	void OnMouseDown () {
		for (Transform t = transform.parent; t != null; t = t.parent) {
			Scroller s = t.GetComponent<Scroller>();
			if (s != null) { s.SelectItem(this); return; }
		}
	}
}
