/*
 * An empty component; DisallowMultipleComponent stops a second copy on one GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour {
}
