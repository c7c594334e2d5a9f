/*
 * Keeps the clips, prefabs and curves in one asset and reaches them through the static singleton,
 * so every static member depends on that field being set first. Each spawn makes a copy at a world
 * position with no rotation and an optional parent. Some copies get a timed Destroy, and others
 * are given an id. evaluate turns a curve name and a time into a value.
 */
using UnityEngine;

/// <summary>
/// The prefabs and sounds that scripts make at play time, and the curves of InstanceMove. GameAssets
/// sets the singleton as it wakes.
/// </summary>
[CreateAssetMenu]
public class AssetsTable : ScriptableObject
{
	/// <summary>
	/// Null until assigned; every getter and spawn below dereferences it, so calling one earlier
	/// throws a NullReferenceException.
	/// </summary>
	public static AssetsTable singleton;

	[Header("Sfx")]
	public AudioClip coin;
	public AudioClip save, buy, bat;

	[Header("Items")]
	public CoinBounce prefCoin;
	public CoinBounce prefCap, prefHeart;
	public InstanceBox prefBox1;

	[Header("Effects")]
	public SpriteRenderer prefHit;
	public Pow prefPow;
	public GameObject prefSplash, prefIceBreak, prefOrbBreak;

	[Header("Ice")]
	public IceCube iceBat;
	public IceCube iceSlimeStep, iceSlimeJump, iceCocoon, iceButterfly, iceSpin;

	[Header("Curves")]
	public WallCurveDef[] curves;

	/// <summary>
	/// Reads singleton on each call, so assigning another table switches the clips at once.
	/// </summary>
	public static AudioClip sfxCoin { get { return singleton.coin; } }
	public static AudioClip sfxSave { get { return singleton.save; } }
	public static AudioClip sfxBuy { get { return singleton.buy; } }
	public static AudioClip sfxBat { get { return singleton.bat; } }

	/// <summary>
	/// Shared by all spawns: identity rotation, and a null parent puts the copy at the scene root.
	/// </summary>
	static T newObj<T>(T pref, Vector3 pos, Transform parent) where T : Object
	{
		return Instantiate(pref, pos, Quaternion.identity, parent);
	}

	/// <summary>
	/// n coins, each bouncing out on its own.
	/// </summary>
	public static void instantiateCoin(Vector3 pos, Transform parent, int n)
	{
		// An n of zero or less spawns nothing; with n of 3, three copies start at the same spot.
		for (int i = 0; i < n; i++)
			newObj(singleton.prefCoin, pos, parent);
	}

	public static void instantiateCap(Vector3 pos, Transform parent, uint unicId)
	{
		// The id is assigned after Instantiate returns, so the copy's Awake and OnEnable, which
		// run inside that call, still see the prefab's value.
		newObj(singleton.prefCap, pos, parent).unicId = unicId;
	}

	public static void instantiateHeart(Vector3 pos, Transform parent, uint unicId)
	{
		newObj(singleton.prefHeart, pos, parent).unicId = unicId;
	}

	/// <summary>
	/// An opened treasure box.
	/// </summary>
	public static InstanceBox instantiateBox1(Vector3 pos, Transform parent)
	{
		return newObj(singleton.prefBox1, pos, parent);
	}

	public static SpriteRenderer instantiateHit(Vector3 pos)
	{
		SpriteRenderer hit = newObj(singleton.prefHit, pos, null);
		// Destroys the whole GameObject, not just the renderer, 0.3 s on; the caller gets it back
		// while it is still alive.
		Destroy(hit.gameObject, 0.3f);
		return hit;
	}

	public static void instantiatePow(Vector3 pos, Transform parent)
	{
		newObj(singleton.prefPow, pos, parent);
	}

	public static GameObject instantiateSplash(Vector3 pos, Transform parent)
	{
		return newObj(singleton.prefSplash, pos, parent);
	}

	public static void instantiateIceBreak(Vector3 pos, Transform parent)
	{
		// The timer is set on the returned GameObject, so the effect clears itself after one
		// second.
		Destroy(newObj(singleton.prefIceBreak, pos, parent), 1f);
	}

	public static void instantiateOrbBreak(Vector3 pos)
	{
		Destroy(newObj(singleton.prefOrbBreak, pos, null), 1f);
	}

	/// <summary>
	/// The frozen enemy keeps its id, so breaking the cube counts as its death.
	/// </summary>
	static void newIce(IceCube pref, Vector3 pos, Transform parent, uint unicId)
	{
		newObj(pref, pos, parent).unicId = unicId;
	}

	public static void instantiateIceBat(Vector3 pos, Transform parent, uint unicId) { newIce(singleton.iceBat, pos, parent, unicId); }
	public static void instantiateIceSlimeStep(Vector3 pos, Transform parent, uint unicId) { newIce(singleton.iceSlimeStep, pos, parent, unicId); }
	public static void instantiateIceSlimeJump(Vector3 pos, Transform parent, uint unicId) { newIce(singleton.iceSlimeJump, pos, parent, unicId); }
	public static void instantiateIceCocoon(Vector3 pos, Transform parent, uint unicId) { newIce(singleton.iceCocoon, pos, parent, unicId); }
	public static void instantiateIceButterfly(Vector3 pos, Transform parent, uint unicId) { newIce(singleton.iceButterfly, pos, parent, unicId); }
	public static void instantiateIceSpin(Vector3 pos, Transform parent, uint unicId) { newIce(singleton.iceSpin, pos, parent, unicId); }

	/// <summary>
	/// The named curve at t; a name without a curve moves linearly.
	/// </summary>
	public static float evaluate(TWallCurve type, float t)
	{
		// The first entry whose type matches wins, so a later duplicate is never read; with no sb
		// entry, evaluate(sb, 0.4) returns 0.4.
		foreach (WallCurveDef def in singleton.curves)
			if (def.type == type)
				return def.curve.Evaluate(t);
		return t;
	}
}
