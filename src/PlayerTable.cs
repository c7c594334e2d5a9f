using UnityEngine;

/// <summary>
/// The player's sounds; Player sets the singleton as it starts.
/// </summary>
[CreateAssetMenu]
public class PlayerTable : ScriptableObject
{
	public static PlayerTable singleton;

	public AudioClip jump, jumpWater, hit, heart;

	public static AudioClip sfxJump { get { return singleton.jump; } }
	public static AudioClip sfxJumpWater { get { return singleton.jumpWater; } }
	public static AudioClip sfxHit { get { return singleton.hit; } }
	public static AudioClip sfxHeart { get { return singleton.heart; } }
}
