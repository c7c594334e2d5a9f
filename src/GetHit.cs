/*
 * Forwards a hit to the callback's IAddHit handler and returns its answer.
 */
using UnityEngine;

public class GetHit : MonoBehaviour {
    public Behaviour callback;

	public bool addHit(ISetHit hit) {
		return (callback as IAddHit).onAddHit(hit);
	}
}
