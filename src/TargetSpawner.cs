/*
 * Places five markers at the saved top-score distances, relative to the distance travelled. It
 * raises onBeatScore as each one is passed. Reset reloads the distances from GameData, where index
 * 0 is the best score. Rank checks start at 4 and count down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TargetSpawner : MonoBehaviour
{
	const int MAX_NUM_TARGETS = 5;
	const float CULL_RADIUS = 2000f;

	public GameObject[] targets;
	public delegate void OnBeatScoreCB(int rank);
	public OnBeatScoreCB onBeatScore;

	private float[] targetDistances;
	int rankToBeat = 4;
	private Vector3 targetOffset = new Vector3(-250, -525, 500);

	void Update()
	{
		float distance = MonoSingleton<GameFlow>.Instance.game.obstableSpawner.totalDistance;

		for (int i = 0; i < MAX_NUM_TARGETS; i++)
		{
			GameObject target = targets[i];
			float targetDistance = targetDistances[i];

			// For example, a target at 5000 with 4200 travelled puts the marker at x 800, plus the
			// offset -250, so 550.
			float relativeDistance = targetDistance - distance;

			// Markers show only for saved distances above zero that are within 2000 units, ahead
			// or behind.
			if (targetDistance > 0 && Mathf.Abs(relativeDistance) < CULL_RADIUS)
			{
				target.transform.localPosition = new Vector3(relativeDistance, 0, 0) + targetOffset;
				if (!target.activeSelf)
					target.SetActive(true);
			}
			else
			{
				target.SetActive(false);
			}
		}

		// One rank is checked per frame. Empty slots are skipped without a callback, and after
		// rank 0 the counter reaches -1 and checking stops.
		if (rankToBeat >= 0)
		{
			if (targetDistances[rankToBeat] > 0)
			{
				if (distance > targetDistances[rankToBeat])
				{
					if (onBeatScore != null)
						onBeatScore(rankToBeat);
					rankToBeat--;
				}
			}
			else
				rankToBeat--;
		}
	}

	public void Reset()
	{
		UpdateTargets();
		rankToBeat = 4;
	}

	private void UpdateTargets()
	{
		targetDistances = new float[MAX_NUM_TARGETS];

		IList<float> scores = MonoSingleton<GameData>.Instance.GetScores();

		for (int i = 0; i < MAX_NUM_TARGETS; i++)
			targetDistances[i] = scores[i];
	}
}
