/*
 * Keeps the five best scores in PlayerPrefs, with separate keys for hardcore mode. AddScore
 * reloads the scores, inserts the new one, sorts them in descending order, saves the top five and
 * reports the score to the social manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoSingleton<GameData>
{
	const int MAX_NUM_SCORES = 5;
	private List<float> scores;

	private string scorePrefix
	{
        get
        {
            // The prefix is read on every call, so switching mode switches keys, for example
            // "scoreHardcore0" to "scoreHardcore4".
            return MonoSingleton<GameFlow>.Instance.game.isHardcoreMode ? "scoreHardcore" : "score";
        }
	}

	void Awake()
	{
		if (scores == null)
			scores = new List<float>();
	}

    public IList<float> GetScores()
    {
        LoadScores();
        return scores;
    }

    public void LoadScores()
    {
    	scores.Clear();
    	for (int i = 0; i < MAX_NUM_SCORES; i++)
    		scores.Add(PlayerPrefs.GetFloat(scorePrefix + i));
    }

    public void AddScore(float score)
    {
    	LoadScores();

    	// After the add there are six entries; SaveScores writes only the first five, dropping the
    	// lowest.
    	scores.Add(score);
    	scores.Sort();
    	scores.Reverse();

        SaveScores();

        // For example, a score of 12345 reports 123.
        MonoSingleton<GameFlow>.Instance.socialManager.ReportScore((long) (Mathf.Floor(score / 100f)));
    }

    public void SaveScores()
    {
    	for (int i = 0; i < MAX_NUM_SCORES; i++)
    		PlayerPrefs.SetFloat(scorePrefix + i, scores[i]);
    }

    public void ResetScores()
    {
    	for (int i = 0; i < MAX_NUM_SCORES; i++)
    		PlayerPrefs.SetFloat(scorePrefix + i, 0);

        // The list is left empty rather than zeroed; GetScores reloads it.
        scores.Clear();
    }
}
