// Stand-in for the Google Play Games plug-in (GooglePlayGames), a sign-in and leaderboard service, not
// rebuilt: the local user signs in on Authenticate, boards are kept in memory and printed when shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

		public bool authenticated { get; set; }

		public ILocalUser localUser
		{
			get
			{
				return this;
			}
		}

		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
				Social.Active = new PlayGamesPlatform();
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Play Games: signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
			{
				if (!boards.ContainsKey(board))
					boards[board] = new List<long>();
				boards[board].Add(score);
			}
			callback(authenticated);
		}

		public void ShowLeaderboardUI(string board)
		{
			List<long> scores = boards.ContainsKey(board) ? new List<long>(boards[board]) : new List<long>();
			scores.Sort();
			scores.Reverse();
			Console.WriteLine("Leaderboard " + board + ": " + string.Join(", ", scores));
		}
	}
}
