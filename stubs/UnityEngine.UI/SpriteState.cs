// Stand-in for UnityEngine.UI.SpriteState: a selectable's sprites.
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct SpriteState { }
}
