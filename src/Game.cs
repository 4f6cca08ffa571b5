using UnityEngine;

/// <summary>
/// One run: the block layers scroll while the Player's fuel burns, and the run ends in the results when
/// the fuel is out.
/// </summary>
public class Game : MonoBehaviour
{
	public BlockSpawner obstableSpawner;
	public BlockSpawner[] spawners;
	public TargetSpawner targetSpawner;
	public float fuelPerSecond = 0.05f;
	public bool isHardcoreMode;
	public float distanceTraveled;

	private bool isPaused;

	void Update()
	{
		if (isPaused)
			return;

		Player.fuel -= fuelPerSecond * Time.deltaTime;
		if (Player.fuel <= 0f)
		{
			Player.fuel = 0f;
			distanceTraveled = obstableSpawner.totalDistance;
			Pause(true);
			MonoSingleton<GameFlow>.Instance.ShowResultScreen();
		}
	}

	public void Reset()
	{
		distanceTraveled = 0;
		Player.fuel = 1f;
		foreach (BlockSpawner spawner in spawners)
			spawner.Reset();
		targetSpawner.Reset();
		Pause(false);
	}

	public void Pause(bool paused)
	{
		isPaused = paused;
		foreach (BlockSpawner spawner in spawners)
			spawner.Pause(paused);
		MonoSingleton<GameFlow>.Instance.ShowHud(!paused);
	}

	public void SetHardcoreMode(bool hardcore)
	{
		isHardcoreMode = hardcore;
		targetSpawner.Reset();
	}
}
