/*
 * Shows the obstacle spawner's totalDistance divided by 100 and floored, for example 12345 as
 * "123".
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
	private UILabel score;

	void Awake()
	{
		if (score == null)
			score = GetComponent<UILabel>();
	}

	void Start()
	{

	}

	void Update()
	{
		float distance = Mathf.Floor(MonoSingleton<GameFlow>.Instance.game.obstableSpawner.totalDistance / 100);
		score.text = distance.ToString();
	}
}
