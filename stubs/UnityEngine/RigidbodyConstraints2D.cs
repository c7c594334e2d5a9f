// Stand-in for UnityEngine.RigidbodyConstraints2D.
namespace UnityEngine
{
	/// <summary>
	/// Unity's enum also has FreezePosition and FreezeAll, which this stub does not define.
	/// </summary>
	[System.Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }
}
