/// <summary>
/// Five collectible kinds: coin, key, cap, heart and iceOrb.
/// </summary>
public enum TCollectItem { coin, key, cap, heart, iceOrb }
