/*
 * Keeps the water, lava and glow materials behind a static singleton and pushes up to three water
 * and three lava rectangles into their shaders. During a map build, onTmxInitMap clears the slots
 * and addWaterRect and addLavaRect fill them. onTmxFinishMap then reruns Start, which copies the
 * glow value and all rectangles into the materials.
 */
using UnityEngine;

public class ShaderSetManager : MonoBehaviour, ITmxManager
{
	public Vector4[] waterRects = new Vector4[3];
	public Vector4[] lavaRects = new Vector4[3];
	[Header("Default")]
	public Material defaultAO;
	public Material lineAO;
	public static Material DefaultAO { get { return singleton.defaultAO; } }
	public static Material LineAO { get { return singleton.lineAO; } }
	[Header("Water")]
	public Material waterAO;
    public float glowValue = 0.9f;
    public static Material WaterAO { get { return singleton.waterAO; } }
	public static InstanceLava lavaOverflow { get { return singleton._lavaOverflow; } set { singleton._lavaOverflow = value; } }
	private static int iWater, iLava;
	[Header("Lava")]
	public Material lava;
	public Material lavaAO;
	public Material lavaIn;
	public InstanceLava _lavaOverflow;
	public static Material Lava { get { return singleton.lava; } }
	public static Material LavaAO { get { return singleton.lavaAO; } }
	public static Material LavaIn { get { return singleton.lavaIn; } }

	/// <summary>
	/// Stores the rectangle in the next slot and returns the 1-based count. That count matches the
	/// index used by setWaterBounds and the shader properties _WaterBounds1 to _WaterBounds3.
	/// </summary>
	public static int addWaterRect(Vector4 v4)
	{
		singleton.waterRects[iWater] = v4;
		iWater++;
		return iWater;
	}
	public static int addLavaRect(Vector4 v4)
	{
		singleton.lavaRects[iLava] = v4;
		iLava++;
		return iLava;
	}
	public void onTmxInitMap(InstanceManager manager)
	{
		singleton = FindObjectOfType<ShaderSetManager>();
		manager.addUndo(singleton);
		iWater = iLava = 0;
		for (int a = 0; a < 3; a++)
		{
			singleton.waterRects[a] = Vector4.zero;
			singleton.lavaRects[a] = Vector4.zero;
		}
	}
	public void onTmxFinishMap(InstanceManager manager)
	{
		singleton.Start();
	}
	static ShaderSetManager singleton = null;
    public void onStart(InstanceManager manager)
    {
		singleton = this;
	}

	void Start()
    {
		singleton = this;
		setGlowValue(defaultAO, waterAO, lavaAO, lineAO);
		// Slot a reads rectangle a - 1 into the property _WaterBounds followed by a.
		for (int a = 1; a <= 3; a++)
		{
			setWaterBounds(a, waterAO);
			setLavaBounds(a, lava, lavaAO, lavaIn);
		}
	}

	void setGlowValue(params Material[] mats)
	{
		for (int a = 0; a < mats.Length; a++)
			mats[a].SetFloat("_GlowValue", glowValue);
	}

	void setWaterBounds(int i, params Material[] mats)
	{
		for (int a = 0; a < mats.Length; a++)
			mats[a].SetVector("_WaterBounds" + i, waterRects[i - 1]);
	}

	public static void setWaterBounds(int i, Vector4 v4)
	{
		singleton.waterRects[i - 1] = v4;
		singleton.setWaterBounds(i, WaterAO);
	}

	void setLavaBounds(int i, params Material[] mats)
	{
		for (int a = 0; a < mats.Length; a++)
			mats[a].SetVector("_WaterBounds" + i, lavaRects[i - 1]);
	}

	/// <summary>
	/// Lava and LavaAO get the rectangle as given. LavaIn gets it shrunk, e.g. (0, 0, 10, 4)
	/// becomes (-0.5, 0, 10.5, 3.5), and that shrunk value is what stays stored in the slot.
	/// </summary>
	public static void setLavaBounds(int i, Vector4 v4)
	{
		singleton.lavaRects[i - 1] = v4;
		singleton.setLavaBounds(i, Lava, LavaAO);

		v4.Set(v4.x - .5f, v4.y, v4.z + .5f, v4.w - .5f);
		singleton.lavaRects[i - 1] = v4;
		singleton.setLavaBounds(i, LavaIn);
	}

	public static void setGlowTex(RenderTexture glowTex)
	{
		DefaultAO.SetTexture("_GlowTex", glowTex);
		WaterAO.SetTexture("_GlowTex", glowTex);
		LavaAO.SetTexture("_GlowTex", glowTex);
		LineAO.SetTexture("_GlowTex", glowTex);
	}
}
