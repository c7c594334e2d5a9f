/*
 * Keeps temporary Physics2D ignore-collision pairs: addIgnoreCols turns collision off between two
 * colliders for t seconds, and update, called each frame, turns it back on once that time passes.
 * Pairs match in the given order only, so (a, b) and (b, a) are distinct.
 */
using UnityEngine;
using System.Collections.Generic;

public class IgnoreColliders {
	public class TCols {
		public float tEnd;
		public Collider2D col1, col2;
		public TCols(Collider2D col1, Collider2D col2, float t) {
			this.col1 = col1;
			this.col2 = col2;
			this.tEnd = Time.time + t;
			Physics2D.IgnoreCollision(col1, col2, true);
		}
	}

 private List<TCols> lcols = new List<TCols>();
	
 public void update() {
  lcols.RemoveAll(o => _remove(o));
 }
 
 private bool _remove(TCols o) {
  if(Time.time >= o.tEnd) {
   Physics2D.IgnoreCollision(o.col1, o.col2, false);
   return true;
  }
  return false;
 }
 
 public bool exists(Collider2D col1, Collider2D col2) {
  return (lcols.Exists(o => o.col1 == col1 && o.col2 == col2));
 }

	public bool addIgnoreCols(Collider2D col1, Collider2D col2, float t) {
		if(col1 == null || col2 == null || exists(col1, col2)) return false;

		lcols.Add(new TCols(col1,col2,t));
		return true;
	}
}
