using UnityEngine;

public class CameraController : MonoBehaviour
{
	static CameraController instance;

	Vector3 restPosition;
	float shakeTime;
	float shakeAmount;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Shakes the camera by up to amount for time seconds; it then rests where it was.
	/// </summary>
	public static void SetShake(float time, float amount)
	{
		if (instance.shakeTime <= 0)
		{
			instance.restPosition = instance.transform.position;
		}
		instance.shakeTime = time;
		instance.shakeAmount = amount;
	}

	void Update()
	{
		if (shakeTime <= 0)
		{
			return;
		}
		shakeTime -= Time.deltaTime;
		if (shakeTime <= 0)
		{
			transform.position = restPosition;
			return;
		}
		transform.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
	}
}
