using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// 1 is a full tank, 0 an empty one.
	/// </summary>
	public static float fuel = 1f;
}
