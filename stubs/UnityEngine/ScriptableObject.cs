// Stand-in for UnityEngine.ScriptableObject: an asset holding data, never in a scene.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T asset = (T)System.Activator.CreateInstance(typeof(T), true);
			Host.fill(asset);
			asset.name = typeof(T).Name;
			return asset;
		}
	}
}
