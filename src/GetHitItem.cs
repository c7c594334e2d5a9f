/*
 * Forwards an item to the callback's IOnCollectItem handler and returns its answer.
 */
using UnityEngine;

public class GetHitItem : MonoBehaviour {
    public Behaviour callback;

	public bool collectItem(ICollectItem item) {
		return (callback as IOnCollectItem).onCollectItem(item);
	}
}
