using UnityEngine;
using System.Collections.Generic;

public class TopScores : MonoBehaviour
{
	public UILabel[] labels;

	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}

	/// <summary>
	/// Writes the mode's five best scores in whole metres, best first.
	/// </summary>
	public void UpdateScores()
	{
		IList<float> scores = MonoSingleton<GameData>.Instance.GetScores();
		for (int i = 0; i < labels.Length; i++)
			labels[i].text = Mathf.Floor(scores[i] / 100) + "m";
	}
}
