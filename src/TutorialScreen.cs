using UnityEngine;

public class TutorialScreen : MonoBehaviour
{
	public bool isShowing
	{
		get
		{
			return gameObject.activeSelf;
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
