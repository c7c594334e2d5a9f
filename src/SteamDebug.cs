/*
 * An empty component with no fields or methods.
 */
using UnityEngine;

class SteamDebug : MonoBehaviour
{
}
