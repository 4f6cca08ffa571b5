/*
 * Links the game to Google Play Games leaderboards. Start activates the Play Games platform and
 * starts sign-in, and only logs the outcome. ReportScore and ShowLeaderboard choose the hardcore
 * or normal leaderboard from the game's current mode, read through the GameFlow singleton. The
 * mode must therefore be set before either call.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SocialManager : MonoBehaviour
{
    private static Action<bool> au;

    private const string leaderboardID = "YOUR_LEADERBOARD_ID";
    private const string leaderboardIDHardcore = "YOUR_HARDCORE_LEADERBOARD_ID";

	void Start()
	{
		// Active Google Play Games:
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Debug.Log("Authenticated " + Social.Active);
		}
		else
		{
			Debug.Log("Failed to authenticate");
		}
	}

    public void ReportScore(long score)
    {
        string currentLeaderboard = MonoSingleton<GameFlow>.Instance.game.isHardcoreMode ? leaderboardIDHardcore : leaderboardID;
        Debug.Log("Reporting score " + score + " on leaderboard " + currentLeaderboard);
        // The callback only logs the result, so a failed report is not retried.
        Social.ReportScore(score, currentLeaderboard, success =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }

	public void ShowLeaderboard()
	{
		// When the user is not signed in, this starts authentication instead of showing the UI.
		// The leaderboard appears only on a later call after sign-in succeeds.
		if (Social.localUser.authenticated)
		{
            string currentLeaderboard = MonoSingleton<GameFlow>.Instance.game.isHardcoreMode ? leaderboardIDHardcore : leaderboardID;
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(currentLeaderboard);
		}
		else
		{
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}
}
