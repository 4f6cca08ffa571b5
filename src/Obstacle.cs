using UnityEngine;

public class Obstacle : MonoBehaviour
{
	/// <summary>
	/// Puts a used obstacle back, active again, when its block is reused.
	/// </summary>
	public void Reset()
	{
		gameObject.SetActive(true);
	}
}
