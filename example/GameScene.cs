using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

/// <summary>
/// The game's scene, built from the game's own classes and wired as the engine would load it, and the
/// commands that the start takes. Building it first clears what the engine stand-in kept.
/// </summary>
public class GameScene
{
	const float FrameTime = 1f / 60f;
	const float HalfScreen = 500f;

	public GameFlow flow;
	public FuelGauge gauge;
	public List<GameObject> screens = new List<GameObject>();
	private GameObject root;

	public GameScene()
	{
		Engine.Clear();
		root = new GameObject("Scene");
		root.SetActive(false);
		Vector3 above = new Vector3(0, 1000, 0);
		Vector3 below = new Vector3(0, -1000, 0);

		flow = Add<GameFlow>("GameFlow", root);
		Add<GameData>("GameData", root);
		flow.adManager = Add<FlurryAdManager>("Ads", root);
		Add<SocialManager>("Social", root);
		Add<AudioListener>("Listener", root);

		Game game = Add<Game>("Game", root);
		game.gameObject.AddComponent<Player>();
		game.obstableSpawner = Layer(game, Block.Layer.ObstacleLayer, 1f, Block.Identifier.EasyFuelBlock01,
			Block.Identifier.EasyObstacleBlock01, Block.Identifier.MediObstacleBlock01, Block.Identifier.HardObstacleBlock01);
		BlockSpawner background = Layer(game, Block.Layer.BackgroundLayer, 0.5f, Block.Identifier.BG_Block01,
			Block.Identifier.BG_Block02, Block.Identifier.BG_Block03);
		game.spawners = new BlockSpawner[] { game.obstableSpawner, background };
		game.targetSpawner = Add<TargetSpawner>("Targets", game.gameObject);
		game.targetSpawner.targets = new GameObject[5];
		for (int i = 0; i < 5; i++)
			game.targetSpawner.targets[i] = Add("Marker" + (i + 1), game.targetSpawner.gameObject);

		TitleScreen title = Add<TitleScreen>("TitleScreen", root);
		title.title = Add("Title", title.gameObject);
		title.curtains = Add("Curtains", title.gameObject);
		title.playButton = Add("PlayButton", title.gameObject);
		title.credits = Add("CreditsButton", title.gameObject);
		title.tweens = new UITweener[] { Move(title.title, Vector3.zero, above, 1f), Move(title.curtains, Vector3.zero, below, 1f) };
		title.tweens[1].onFinished = title.OnCurtainFinished;
		title.sfxStartGame = new AudioClip[] { new AudioClip("intro-1"), new AudioClip("intro-2") };
		title.sfxSoundBoard = new AudioClip[] { new AudioClip("board-1"), null, new AudioClip("board-2"), new AudioClip("board-3") };
		GameObject credits = Add("Credits", title.gameObject);
		title.creditsTweens = new UITweener[] { Move(credits, below, Vector3.zero, 0.5f) };
		title.creditsText = Add<Credits>("CreditsText", credits);
		title.creditsText.gameObject.AddComponent<UILabel>();
		title.creditsText.tweenScroll = Move(title.creditsText.gameObject, Vector3.zero, Vector3.zero, 1f);
		title.creditsText.credits = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "credits.txt")));

		ResultScreen results = Add<ResultScreen>("Results", root);
		flow.resultscreen = results;
		results.gameObject.SetActive(false);
		Move(results.gameObject, Vector3.zero, Vector3.zero, 0.5f).onFinished = results.OnFadeOutComplete;
		results.score = Add<UILabel>("Score", results.gameObject);
		results.record = Add<UILabel>("Record", results.gameObject);
		results.PanelTopScores = Add<TopScores>("TopScores", results.gameObject);
		results.PanelTopScores.labels = new UILabel[5];
		for (int i = 0; i < 5; i++)
			results.PanelTopScores.labels[i] = Add<UILabel>("Top" + (i + 1), results.PanelTopScores.gameObject);
		results.PanelUpsell = Add<Upsell>("Upsell", results.gameObject);
		results.RedShoesDropTween = Move(Add("RedShoes", results.gameObject), above, Vector3.zero, 0.5f);
		results.PlayAgainButton = Add("PlayAgain", results.gameObject).transform;

		flow.hud = Add("Hud", root);
		Move(flow.hud, Vector3.zero, above, 0.5f);
		Add<UILabel>("Counter", flow.hud).gameObject.AddComponent<ScoreCounter>();
		gauge = Add<FuelGauge>("FuelGauge", flow.hud);
		gauge.tween = Move(gauge.gameObject, Vector3.zero, Vector3.zero, 1f);
		gauge.meter = Add("Needle", gauge.gameObject);

		flow.tutorial = Add<TutorialScreen>("Tutorial", root);
		flow.tutorial.gameObject.SetActive(false);

		screens.AddRange(new GameObject[] { title.title, credits, results.gameObject, results.PanelTopScores.gameObject,
			results.PanelUpsell.gameObject, flow.hud, flow.tutorial.gameObject });
		root.SetActive(true);
	}

	/// <summary>
	/// Runs one command of the start; false when the command is unknown.
	/// </summary>
	public bool Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.hasQuit; i++)
				Engine.Step(FrameTime);
			return true;
		}
		switch (words.Length == 1 ? words[0] : "")
		{
			case "play": flow.titlescreen.OnClickPlay(); return true;
			case "hardcore": flow.titlescreen.OnClickPlayHardcore(); return true;
			case "credits": flow.titlescreen.OnClickCredits(); return true;
			case "soundboard": flow.titlescreen.OnClickSoundBoard(); return true;
			case "restart": flow.resultscreen.OnClickRestart(); return true;
			case "leaderboards": flow.resultscreen.OnClickLeaderboards(); return true;
			case "score-press": flow.resultscreen.OnScorePress(); return true;
			case "score-release": flow.resultscreen.OnScoreRelease(); return true;
			case "title": flow.ShowTitleScreen(); return true;
			case "resume": flow.HideTitleScreen(); return true;
			case "tutorial": flow.ShowTutorial(); return true;
			case "fire": Input.buttons.Add("Fire1"); Engine.Step(FrameTime); return true;
			case "back": Input.keysDown.Add(KeyCode.Escape); Engine.Step(FrameTime); return true;
			case "leave": Engine.Leave(); return true;
			case "look": Console.WriteLine(Look()); return true;
		}
		return false;
	}

	/// <summary>
	/// What the screen shows: the screens and labels within half a screen of its middle, the fuel needle's
	/// angle and the obstacle layer's active blocks, left to right.
	/// </summary>
	public string Look()
	{
		List<string> shown = new List<string>();
		List<string> labels = new List<string>();
		Look(root.transform, 0, true, shown, labels);
		IEnumerable<string> blocks = ActiveBlocks()
			.Select(block => block.id + " at " + block.transform.localPosition.x.ToString("0", CultureInfo.InvariantCulture));
		return "Screens: " + string.Join(", ", shown) + "\n" + string.Join("", labels)
			+ "Fuel needle: " + gauge.meter.transform.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture) + " degrees\n"
			+ "Blocks: " + string.Join(", ", blocks);
	}

	/// <summary>
	/// The obstacle layer's active blocks, left to right.
	/// </summary>
	public Block[] ActiveBlocks()
	{
		Transform layer = flow.game.obstableSpawner.transform;
		return Enumerable.Range(0, layer.childCount).Select(i => layer.GetChild(i).GetComponent<Block>())
			.Where(block => block.Active).OrderBy(block => block.transform.localPosition.x).ToArray();
	}

	private void Look(Transform transform, float y, bool visible, List<string> shown, List<string> labels)
	{
		y += transform.localPosition.y;
		if (!transform.gameObject.activeSelf)
			return;
		// What lies outside the screen, or inside a screen that does, is not seen.
		visible = visible && Mathf.Abs(y) < HalfScreen;
		UILabel label = transform.GetComponent<UILabel>();
		if (visible && screens.Contains(transform.gameObject))
			shown.Add(transform.gameObject.name);
		if (visible && label)
			labels.Add(transform.gameObject.name + ": " + (label.text ?? "").Replace("\n", " / ") + "\n");
		for (int i = 0; i < transform.childCount; i++)
			Look(transform.GetChild(i), y, visible, shown, labels);
	}

	private static GameObject Add(string name, GameObject parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	private static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Add(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// A tween that waits, disabled, to be played.
	/// </summary>
	private static TweenPosition Move(GameObject gameObject, Vector3 from, Vector3 to, float duration)
	{
		TweenPosition tween = gameObject.AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.enabled = false;
		gameObject.transform.localPosition = from;
		return tween;
	}

	/// <summary>
	/// A block layer with one prefab an id, kept outside the scene; obstacle blocks after the first carry an
	/// Obstacle. The list plays its ids in order, then loops from the second.
	/// </summary>
	private static BlockSpawner Layer(Game game, Block.Layer layer, float paralaxMultiplier, params Block.Identifier[] ids)
	{
		BlockSpawner spawner = Add<BlockSpawner>(layer.ToString(), game.gameObject);
		spawner.layer = layer;
		spawner.velocity = 600f;
		spawner.paralaxMultiplier = paralaxMultiplier;
		spawner.numberOfInstancesPerPrefab = 2;
		// The editor, which runs the spawner in edit mode, saves the pool's size with the scene.
		typeof(BlockSpawner).GetField("currentNumberOfInstancesPerPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(spawner, spawner.numberOfInstancesPerPrefab);
		spawner.blockList.AddRange(ids);
		spawner.loopIndex = 1;
		spawner.blockPrefabs = new Block[ids.Length];
		GameObject prefabs = new GameObject(layer + "Prefabs");
		prefabs.SetActive(false);
		for (int i = 0; i < ids.Length; i++)
		{
			Block block = Add<Block>(ids[i].ToString(), prefabs);
			block.layer = layer;
			block.id = ids[i];
			if (layer == Block.Layer.ObstacleLayer && i > 0)
				Add<Obstacle>("Obstacle", block.gameObject);
			spawner.blockPrefabs[i] = block;
		}
		return spawner;
	}
}
