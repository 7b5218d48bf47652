/*
 * On the camera. setCamPos keeps the camera's rest position; start2Shake shakes the camera around it
 * for a while (shakeTime seconds, or the seconds given) and then puts it back there.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static CameraShake Ins;

	[Header("Shake")]
	public float shakeAmount = 0.1f;
	public float shakeTime = 0.2f;

	Vector3 restPos;
	float timeLeft;

	void Awake ()
	{
		Ins = this;
		restPos = transform.position;
	}

	void Update ()
	{
		if (timeLeft <= 0)
			return;

		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			transform.position = restPos;
			return;
		}

		// A fixed wobble rather than random offsets, so shaking leaves the game's random numbers alone.
		float _t = timeLeft * 60f;
		transform.position = restPos + new Vector3 ((float)System.Math.Sin (_t * 1.7f), (float)System.Math.Cos (_t * 2.3f), 0) * shakeAmount;
	}

	public void setCamPos ()
	{
		restPos = transform.position;
	}

	public void start2Shake ()
	{
		start2Shake (shakeTime);
	}

	public void start2Shake (float _seconds)
	{
		timeLeft = _seconds;
	}
}
