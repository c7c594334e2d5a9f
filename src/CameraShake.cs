using UnityEngine;

/// <summary>
/// Shakes the camera by up to amount for time seconds, at least one frame. The shake is added after the camera has
/// moved for the frame and taken off again before it moves, so it settles where it would be.
/// </summary>
public class CameraShake : MonoBehaviour
{
	float amount, time;
	Vector3 offset;

	public void ShakeCamera(float amount, float time)
	{
		this.amount = amount;
		this.time = time;
	}

	void Update()
	{
		transform.position -= offset;
		offset = Vector3.zero;
	}

	void LateUpdate()
	{
		if (time <= 0) return;
		offset = Random.insideUnitCircle * amount;
		transform.position += offset;
		time -= Time.deltaTime;
	}
}
