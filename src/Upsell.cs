using UnityEngine;

public class Upsell : MonoBehaviour
{
	public bool isUpsellAvailable;

	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}
}
