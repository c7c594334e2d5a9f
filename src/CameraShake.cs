using UnityEngine;

/// <summary>
/// Shakes the camera by up to amount for time seconds, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
	float amount, tEnd;
	Vector3 offset;

	public void ShakeCamera(float amount, float time)
	{
		this.amount = amount;
		tEnd = Time.time + time;
	}

	void LateUpdate()
	{
		transform.position -= offset;
		offset = Time.time < tEnd ? (Vector3)(Random.insideUnitCircle * amount) : Vector3.zero;
		transform.position += offset;
	}
}
