// Stand-in for UnityEngine.Material: keeps the floats, vectors, textures and offsets set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader { get; private set; }

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var pair in source.values) values[pair.Key] = pair.Value;
		}

		T get<T>(string key) { return values.TryGetValue(key, out object v) ? (T)v : default(T); }

		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return get<float>(name); }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		public Vector4 GetVector(string name) { return get<Vector4>(name); }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Texture GetTexture(string name) { return get<Texture>(name); }
		/// <summary>
		/// Unity stores scale and offset together in the _ST vector, while here the offset alone
		/// sits under that key.
		/// </summary>
		public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST"] = value; }
		public Vector2 GetTextureOffset(string name) { return get<Vector2>(name + "_ST"); }
	}
}
