/*
 * Checks the guard rules the main flows depend on: results ignore input while they tween in,
 * hardcore scores and boards stay apart from normal ones, the soundboard's locale and no-repeat
 * rules, how credits close, and how a spawner rejects bad prefabs.
 */
using UnityEngine;
using GooglePlayGames;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void ResultsIgnoreRestartLeaderboardsAndTitleRequestsWhileTheyTweenIn()
	{
		RunToResults();
		// All four requests arrive before the results finish tweening in, so the screens stay and
		// no board is printed.
		Do("restart", "leaderboards", "title", "leave", "wait 2");
		Assert.Equal(new[] { "Results", "TopScores" }, Screens());
		Assert.DoesNotContain("Leaderboard", output.ToString());
	}

	[Fact]
	public void AHardcoreRunKeepsItsOwnScoresAndBoardAndTheUpsellReplacesTheTopScores()
	{
		PlayerPrefs.SetFloat("score0", 20000);
		scene.flow.resultscreen.PanelUpsell.isUpsellAvailable = true;
		RunToResults("hardcore");
		Do("wait 1");
		Assert.Equal(new[] { "Results", "Upsell" }, Screens());
		Assert.Contains("Record: 120m\n", scene.Look());
		Assert.Equal(20000, PlayerPrefs.GetFloat("score0"));
		// The hardcore run is stored under its own key while score0 stays at 20000.
		Assert.Equal(120, Mathf.Floor(PlayerPrefs.GetFloat("scoreHardcore0") / 100));
		Assert.Equal(new long[] { 120 }, ((PlayGamesPlatform)Social.Active).boards["YOUR_HARDCORE_LEADERBOARD_ID"]);
	}

	[Fact]
	public void TheSoundboardIsSilentOffADutchSystemAndNeverRepeatsItsLastClip()
	{
		Do("wait 1.5", "soundboard");
		Assert.DoesNotContain("Sound", output.ToString());
		Build("nl_NL.UTF-8");
		for (int i = 0; i < 40; i++)
			Do("soundboard");
		string[] played = Regex.Matches(output.ToString(), "Sound: (board-\\d) ").Select(match => match.Groups[1].Value).ToArray();
		Assert.Equal(40, played.Length);
		// Pairing each clip with the one before it checks that no clip plays twice in a row across
		// 40 presses.
		Assert.All(played.Skip(1).Zip(played), pair => Assert.NotEqual(pair.First, pair.Second));
	}

	[Fact]
	public void CreditsCloseOnFire1AndAtTheEndOfTheScroll()
	{
		Do("wait 1", "credits", "wait 1", "fire", "wait 1");
		Assert.Equal(new[] { "Title" }, Screens());
		Do("credits", "wait 1");
		Assert.Contains("Credits", Screens());
		// The invariant culture makes the wait command's number use a decimal point whatever the
		// current culture.
		Do("wait " + scene.flow.titlescreen.creditsText.tweenScroll.duration.ToString(CultureInfo.InvariantCulture));
		Assert.Equal(new[] { "Title" }, Screens());
	}

	[Fact]
	public void ABlockOfAnotherLayerOrARepeatedIdGetsNoInstances()
	{
		BlockSpawner spawner = game.obstableSpawner;
		int instances = spawner.blockPrefabs.Length * spawner.numberOfInstancesPerPrefab;
		spawner.enabled = false;
		// Re-enabling the spawner after appending a prefab from another layer and a copy of an
		// existing id must leave the instance count unchanged and log one error for each.
		spawner.blockPrefabs = spawner.blockPrefabs.Append(game.spawners[1].blockPrefabs[0]).Append(spawner.blockPrefabs[1]).ToArray();
		spawner.enabled = true;
		Assert.Equal(instances, spawner.transform.childCount);
		Assert.Contains("Error: The block we're trying to instantiate uses a different layer", output.ToString());
		Assert.Contains("Error: Multiple blocks seem to have the same Id.", output.ToString());
	}
}
