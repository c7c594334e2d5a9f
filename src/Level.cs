/// <summary>
/// Progress of one level in a save slot: status 0 not cleared, 1 cleared, 2 cleared with every cap.
/// </summary>
[System.Serializable]
public struct Level
{
	public int status;
	public int caps;
}
