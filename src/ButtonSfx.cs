using UnityEngine;

/// <summary>
/// Sound of the menu's buttons; a settings control sets tMute as it starts.
/// </summary>
public class ButtonSfx : MonoBehaviour
{
	public static float tMute;
}
