using UnityEngine;

/// <summary>
/// Frame animation: shows its sprites in turn while enabled, then switches off unless it loops.
/// </summary>
public class SpriteAnim : MonoBehaviour
{
	public Sprite[] sprites;
	public float fps = 12;
	public bool loop;

	SpriteRenderer render;
	float t;

	void Awake()
	{
		render = GetComponent<SpriteRenderer>();
	}

	public void play()
	{
		t = 0;
		enabled = true;
	}

	void Update()
	{
		int frame = (int)(t * fps);
		t += Time.deltaTime;
		if (frame >= sprites.Length)
		{
			if (!loop || sprites.Length == 0)
			{
				enabled = false;
				return;
			}
			frame %= sprites.Length;
		}
		render.sprite = sprites[frame];
	}
}
