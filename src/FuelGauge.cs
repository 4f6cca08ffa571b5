/*
 * Rotates the gauge needle from Player.fuel each frame and runs the tween only while fuel is above
 * zero.
 */
using UnityEngine;

public class FuelGauge : MonoBehaviour
{
	const float MAX_ROTATION = -50f; // Max degrees of rotation

	public GameObject meter;
	public UITweener tween;

	void Awake()
	{

	}

	void Start()
	{
		
	}

	void Update()
	{
		// Fuel 0 gives 25 degrees, fuel 0.5 gives 0, and fuel 1 gives -25.
		float deg = Player.fuel * MAX_ROTATION - (MAX_ROTATION / 2);
		Vector3 rotation = new Vector3(0, 0, deg);

		meter.transform.localEulerAngles = rotation;

		if (Player.fuel <= 0f && tween.enabled)
			tween.enabled = false;
		else if (Player.fuel > 0f && !tween.enabled)
			tween.enabled = true;
	}
}
