/*
 * Drives a freshly built game scene with text commands and fixed 1/60 s frame steps, then checks
 * the player-visible result of each main flow: the paused title, starting normal and hardcore
 * runs, the scrolling run, results and saved scores, leaderboards, restart, credits, soundboard,
 * leaving mid-run, quitting and ads. Tests seed PlayerPrefs before acting and read the outcome
 * through Screens, Distance, scene.Look, the captured console output, FlurryAndroid.displayed and
 * the PlayGamesPlatform reached through Social.Active.
 */
using UnityEngine;
using GooglePlayGames;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// One test a job of the game, through the scene and the commands of the start.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void StartShowsThePausedTitleSignsInAndShowsTheBottomAd()
	{
		// After one second no ad is shown yet, and the distance read here is the baseline for the
		// pause check below.
		Do("wait 1");
		Assert.Empty(FlurryAndroid.displayed);
		float distance = Distance();
		Do("wait 1");
		Assert.Equal(FlurryAdPlacement.BOTTOM_BANNER, FlurryAndroid.displayed.Values.Single());
		Assert.Equal(new[] { "Title" }, Screens());
		// The unchanged distance one second later shows the title keeps the run paused.
		Assert.Equal(distance, Distance());
		Assert.Equal(1f, Player.fuel);
		Assert.True(Social.localUser.authenticated);
	}

	[Theory]
	[InlineData("play", false)]
	[InlineData("hardcore", true)]
	public void PlaySetsTheModeAndStartsTheRunWhenTheCurtainIsGone(string button, bool hardcore)
	{
		Do("wait 2", button, "wait 0.5");
		Assert.Equal(hardcore, game.isHardcoreMode);
		Assert.Empty(FlurryAndroid.displayed);
		// Half a second after the button the curtains are still up, and the run starts only once
		// they and the play button are gone.
		Assert.True(scene.flow.titlescreen.curtains.activeSelf);
		float distance = Distance();
		Do("wait 1");
		Assert.False(scene.flow.titlescreen.curtains.activeSelf || scene.flow.titlescreen.playButton.activeSelf);
		Assert.True(Distance() > distance);
		Assert.Equal(new[] { "Hud" }, Screens());
	}

	[Fact]
	public void TheRunScrollsTheLayersInListOrderAndShowsDistanceFuelAndMarkers()
	{
		PlayerPrefs.SetFloat("score0", 9000);
		PlayerPrefs.SetFloat("score1", 3000);
		BlockSpawner spawner = game.obstableSpawner;
		List<int> loops = new List<int>();
		List<int> beaten = new List<int>();
		spawner.OnLoop = count => loops.Add(count);
		game.targetSpawner.onBeatScore = rank => beaten.Add(rank);
		List<Block.Identifier> order = new List<Block.Identifier>();
		Block last = null;
		Do("play");
		for (int frame = 0; frame < 700; frame++)
		{
			Engine.Step(1f / 60f);
			Block[] active = scene.ActiveBlocks();
			// Every frame, the active blocks together must span at least the spawner width plus
			// its safe zone, so no gap opens on screen.
			Assert.True(active.Sum(block => block.size) >= spawner.width + spawner.safeZone);
			// No block may sit further left than its own size plus the safe zone, so blocks that
			// scroll off are retired in time.
			Assert.All(active, block => Assert.True(block.transform.localPosition.x >= -(block.size + spawner.safeZone)));
			// A block becoming the rightmost one marks a new spawn, so order collects ids in spawn
			// order.
			if (active.Last() != last)
				order.Add((last = active.Last()).id);
			for (int rank = 0; rank < 5; rank++)
			{
				float score = PlayerPrefs.GetFloat("score" + rank);
				// A marker is visible only for a saved score above zero that lies within 2000 of
				// the distance; ranks 2 to 4 hold 0 here and stay hidden.
				Assert.Equal(score > 0 && Math.Abs(score - Distance()) < 2000, game.targetSpawner.targets[rank].activeSelf);
			}
		}
		for (int i = 1; i < order.Count; i++)
		{
			int next = spawner.blockList.IndexOf(order[i - 1]) + 1;
			// Each spawned id must follow the previous one in blockList, wrapping to loopIndex
			// after the end; for example, with five entries and loopIndex 2, index 4 is followed
			// by index 2.
			Assert.Equal(spawner.blockList[next < spawner.blockList.Count ? next : spawner.loopIndex], order[i]);
		}
		Assert.True(order.Count > 8);
		Assert.Equal(Enumerable.Range(1, loops.Count), loops);
		// Within 700 frames the run passes the rank 1 score of 3000 but not the rank 0 score of
		// 9000.
		Assert.Equal(new[] { 1 }, beaten);
		// The second layer's distance must be positive but at least 1 behind the obstacle layer's.
		Assert.InRange(game.spawners[1].totalDistance, 1, Distance() - 1);
		Assert.Contains("Counter: " + Mathf.Floor(Distance() / 100) + "\n", scene.Look());
		// Fuel 1 gives a needle angle of -25 and fuel 0 gives 25, compared to three decimals.
		Assert.Equal(Player.fuel * -50 + 25, scene.gauge.meter.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void TheRunEndsInTheResultsWithTheFiveBestScoresReportedAndTheTopAd()
	{
		float[] scores = { 20000, 15000, 9000, 5000, 1000 };
		for (int i = 0; i < scores.Length; i++)
			PlayerPrefs.SetFloat("score" + i, scores[i]);
		RunToResults();
		Do("wait 1.5");
		Assert.Equal(new[] { "Results", "TopScores" }, Screens());
		// Saved scores show in metres as value / 100, so 20000 reads 200m; the new 120m run goes
		// in third, and 1000 drops out of the five.
		Assert.Contains("Score: 120m\nRecord: 200m\nTop1: 200m\nTop2: 150m\nTop3: 120m\nTop4: 90m\nTop5: 50m\n", scene.Look());
		Assert.Equal(5000, PlayerPrefs.GetFloat("score4"));
		// Only the run's score in metres, 120, is reported to the normal mode's board.
		Assert.Equal(new long[] { 120 }, ((PlayGamesPlatform)Social.Active).boards["YOUR_LEADERBOARD_ID"]);
		Assert.Equal(FlurryAdPlacement.BELOW_TOP_BAR, FlurryAndroid.displayed.Values.Single());
	}

	[Fact]
	public void RestartClosesTheResultsAndTheAdAndPlaysANewRun()
	{
		RunToResults();
		Do("wait 1.5", "restart", "wait 1");
		Assert.Empty(FlurryAndroid.displayed);
		Assert.Equal(new[] { "Hud" }, Screens());
		// A distance of 500 to 1000 and fuel just under full after one second show the restart
		// begins a new run instead of continuing the old one.
		Assert.InRange(Distance(), 500, 1000);
		Assert.InRange(Player.fuel, 0.9f, 0.99f);
	}

	[Fact]
	public void LeaderboardsShowTheModesBoardOrStartSignIn()
	{
		RunToResults();
		Do("wait 1", "leaderboards");
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 120\n", output.ToString());
		PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
		// Marking the platform signed out makes the next request start sign-in instead of printing
		// the board.
		platform.authenticated = false;
		output.GetStringBuilder().Clear();
		Do("leaderboards");
		Assert.DoesNotContain("Leaderboard", output.ToString());
		Assert.True(platform.authenticated);
	}

	[Fact]
	public void HoldingTheScoreOverFiveSecondsWipesTheModesScores()
	{
		PlayerPrefs.SetFloat("scoreHardcore0", 7000);
		RunToResults();
		// Releasing after 4.5 seconds of holding must leave the scores untouched.
		Do("wait 1", "score-press", "wait 4.5", "score-release", "wait 1");
		Assert.True(PlayerPrefs.GetFloat("score0") > 0);
		Do("score-press", "wait 5.1");
		Assert.Equal(0, PlayerPrefs.GetFloat("score0"));
		// The wipe clears only the mode that was played, so the hardcore score survives.
		Assert.Equal(7000, PlayerPrefs.GetFloat("scoreHardcore0"));
	}

	[Fact]
	public void CreditsShowTheTextScrollingAndTheButtonClosesThem()
	{
		Credits credits = scene.flow.titlescreen.creditsText;
		Do("wait 1", "credits", "wait 1");
		Assert.Equal(new[] { "Title", "Credits" }, Screens());
		Assert.Contains("CreditsText: [fb9e28]Design[-] / The game design team /  / [fb9e28]Programming[-]", scene.Look());
		Assert.DoesNotContain("#", credits.label.text);
		Assert.Equal(credits.label.height + 256, credits.tweenScroll.to.y);
		// The scroll target and duration scale with the label height; a 500-high label would
		// scroll to 756 over 10 seconds.
		Assert.Equal(credits.label.height / 50f, credits.tweenScroll.duration);
		Assert.True(credits.transform.localPosition.y > 0);
		Do("credits", "wait 1");
		Assert.Equal(new[] { "Title" }, Screens());
	}

	[Fact]
	public void TheSoundboardAndIntroPlayOnADutchSystem()
	{
		// The scene is built again with LANG set to a Dutch locale, which enables the intro and
		// soundboard sounds.
		Build("nl_NL.UTF-8");
		Do("wait 1.5", "soundboard");
		Assert.Matches("Sound: intro-\\d\n(.|\n)*Sound: board-\\d ", output.ToString());
	}

	[Fact]
	public void LeavingMidRunGoesBackToThePausedTitleAndTheButtonsMoveBetween()
	{
		Do("play", "wait 3", "tutorial", "leave", "wait 2");
		Assert.Equal(new[] { "Title" }, Screens());
		Assert.False(scene.flow.tutorial.isShowing);
		Assert.Equal(FlurryAdPlacement.BOTTOM_BANNER, FlurryAndroid.displayed.Values.Single());
		float distance = Distance();
		Do("resume", "wait 1");
		Assert.Equal(new[] { "Hud" }, Screens());
		Assert.True(Distance() > distance);
		// The title button pauses the run once more, so the distance stops growing.
		Do("title", "wait 1");
		distance = Distance();
		Do("wait 1");
		Assert.Equal(new[] { "Title" }, Screens());
		Assert.Equal(distance, Distance());
	}

	[Fact]
	public void BackQuits()
	{
		Do("wait 1");
		Assert.False(Application.hasQuit);
		Do("back");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void AnAdShowsOnceItsSpaceIsAvailableAndHides()
	{
		Do("wait 2");
		scene.flow.adManager.ShowAd(true);
		// The top ad must not appear before 0.9 seconds, yet must appear by 1.1 seconds.
		Do("wait 0.9");
		Assert.DoesNotContain(FlurryAdPlacement.BELOW_TOP_BAR, FlurryAndroid.displayed.Values);
		Do("wait 0.2");
		Assert.Contains(FlurryAdPlacement.BELOW_TOP_BAR, FlurryAndroid.displayed.Values);
		scene.flow.adManager.HideAd();
		// Hiding the top ad puts the bottom banner back as the only one displayed.
		Assert.Equal(FlurryAdPlacement.BOTTOM_BANNER, FlurryAndroid.displayed.Values.Single());
	}
}
