/*
 * Keeps a horizontal strip of pooled blocks for one layer filled across a set width.
 * InstantiatePrefabs builds a pool of inactive copies of each prefab. During play, Update works
 * out a per-frame distance and UpdateBlocks moves each active block by it. It retires blocks whose
 * x falls below -(size + safeZone) and activates pooled blocks in blockList order at the right end
 * until their summed sizes cover width plus safeZone. When blockList runs out, the sequence
 * restarts at loopIndex and OnLoop is raised. SetTime and Reset restart the sequence and replay it
 * in fixed 0.1-second steps.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BlockSpawner : MonoBehaviour
{
	public Block.Layer layer;
	public float width = 1024f;
	public float safeZone = 100f;
	public float velocity = 200f;
	public float paralaxMultiplier = 1.0f;
	public Block[] blockPrefabs;
	public int numberOfInstancesPerPrefab;
	public List<Block.Identifier> blockList = new List<Block.Identifier>();

	/// <summary>
	/// Holds the pool size last built, so Update rebuilds the pool whenever
	/// numberOfInstancesPerPrefab changes; ExecuteInEditMode makes that happen in the editor too.
	/// </summary>
	[HideInInspector, SerializeField]
	private int currentNumberOfInstancesPerPrefab;
	[SerializeField]
	private List<Block> instances;
	[SerializeField]
	private List<Block> activeInstances;

	/// <summary>
	/// Sum of every distance passed to UpdateBlocks, including the steps simulated by SetTime.
	/// </summary>
	public float totalDistance;
	/// <summary>
	/// Next position in blockList to activate; it wraps to loopIndex rather than 0.
	/// </summary>
	private int index;
	private int loopCount;
	public int loopIndex;
	public delegate void OnLoopCB(int loopCount);
	public OnLoopCB OnLoop;
	private bool isPaused;

	void Awake()
	{
		if (instances == null)
			instances = new List<Block>();
		if (activeInstances == null)
			activeInstances = new List<Block>();

		InstantiatePrefabs();
	}

	void InstantiatePrefabs()
	{
		// DestroyImmediate is used because this also runs outside play mode.
		foreach (Block instance in instances)
		{
			if (instance && instance.gameObject)
				DestroyImmediate(instance.gameObject);
		}

		instances.Clear();
		activeInstances.Clear();

		// Prefabs on another layer, or whose id was already seen, are logged and get no instances,
		// so each id comes from one prefab.
		List<Block.Identifier> instanceIds = new List<Block.Identifier>();

		foreach (Block prefab in blockPrefabs)
		{
			if (prefab.layer != layer)
			{
				Debug.LogError("The block we're trying to instantiate uses a different layer than the layer this spawner is using.");
				continue;
			}
			else
			{
				if (!instanceIds.Contains(prefab.id))
					instanceIds.Add(prefab.id);
				else
				{
					Debug.LogError("Multiple blocks seem to have the same Id. Make sure different blocks have different Ids and make sure the same block is not included twice.");
					continue;
				}
			}

			// For example, 3 accepted prefabs with numberOfInstancesPerPrefab 2 give a pool of 6
			// inactive blocks.
			for (int i = 0; i < numberOfInstancesPerPrefab; i++)
			{
				Block instance = Instantiate(prefab);
				instances.Add(instance);
				instance.transform.parent = this.transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localRotation = Quaternion.identity;
				instance.transform.localScale = Vector3.one;
				instance.Active = false;
			}
		}
	}

	void Update()
	{
		if (isPaused) return;

		// Rebuilding the pool also empties activeInstances, so the strip refills from the current
		// index.
		if (numberOfInstancesPerPrefab != currentNumberOfInstancesPerPrefab)
		{
			InstantiatePrefabs();
			currentNumberOfInstancesPerPrefab = numberOfInstancesPerPrefab;
		}

		if (Application.isPlaying)
		{
			// For example, velocity 200, deltaTime 0.02 and paralaxMultiplier 0.5 give a step of 2
			// units.
			float distance = velocity * Time.deltaTime * paralaxMultiplier;
			UpdateBlocks(distance);
		}
	}

	void UpdateBlocks(float distance)
	{
		totalDistance += distance;

		foreach (Block instance in activeInstances)
		{
			instance.Move(distance);
			// For example, with size 300 and safeZone 100 a block is retired once its local x is
			// below -400.
			if (instance.transform.localPosition.x < -(instance.size + safeZone))
				instance.Active = false;
		}
		// Inactive blocks are removed after the loop because the list can't change while foreach
		// walks it.
		RemoveInactiveBlocks();

		// The loop ends early when ActivateNextBlock finds no free instance, so a small pool can't
		// make it spin forever.
		while (GetActiveWidth() < width + safeZone)
		{
			if (!ActivateNextBlock())
				break;
		}
	}

	/// <summary>
	/// Sizes are summed, so a block partly scrolled off the left still counts in full.
	/// </summary>
	private float GetActiveWidth()
	{
		float width = 0;
		foreach (Block instance in activeInstances)
			width += instance.size;

		return width;
	}

	/// <summary>
	/// activeInstances stays in activation order: Add appends and RemoveAll keeps order. The last
	/// entry is therefore the rightmost block. For example, last block at x 700 with size 300
	/// spawns the next at 1000; with none active it spawns at 0.
	/// </summary>
	private float GetSpawnPosition()
	{
		float position = 0;

		Block lastBlock = null;

		if (!activeInstances.IsNullOrEmpty())
			lastBlock = activeInstances[activeInstances.Count - 1];

		if (lastBlock != null)
			position = lastBlock.transform.localPosition.x + lastBlock.size;

		return position;
	}

	private bool ActivateNextBlock()
	{
		// Entries before loopIndex play once per restart of the sequence; later loops repeat from
		// loopIndex.
		if (index >= blockList.Count)
		{
			index = loopIndex;
			loopCount++;
			if (OnLoop != null)
				OnLoop(loopCount);
		}

		Block.Identifier id = blockList[index++];

		Block nextBlock = null;

		// Takes the first inactive copy with the id. If every copy is in use, it logs and returns
		// false, and index has already moved past that entry.
		foreach (Block block in instances)
		{
			if (block.id == id && !block.Active)
			{
				nextBlock = block;
				break;
			}
		}
		
		if (nextBlock == null)
		{
			Debug.LogError("Could not activate block with id: " + id + " because we cannot find an inactive block with that id.");
			return false;
		}

		nextBlock.transform.localPosition = new Vector3(GetSpawnPosition(), 0, 0);
		nextBlock.Active = true;
		nextBlock.Reset();

		activeInstances.Add(nextBlock);

		return true;
	}

	/// <summary>
	/// Clears the strip and restarts at entry 0, then replays in 0.1-second steps of velocity * 0.1
	/// each. Because of &lt;=, at least one step runs. For example, time 0.25 runs three steps; at
	/// velocity 200 that is 60 units.
	/// </summary>
	public void SetTime(float time)
	{
		index = 0;

		foreach (Block block in activeInstances)
			block.Active = false;

		activeInstances.Clear();

		float currentTime = 0;

		while (currentTime <= time)
		{
			currentTime += 0.1f;

			float distance = velocity * 0.1f;
			UpdateBlocks(distance);
		}
	}

	private void RemoveInactiveBlocks()
	{
		activeInstances.RemoveAll(delegate(Block block) {
			return !block.Active;
		});
	}

	/// <summary>
	/// Pausing only stops Update; SetTime and Reset still move blocks.
	/// </summary>
	public void Pause(bool paused)
	{
		isPaused = paused;
	}

	/// <summary>
	/// After SetTime(0)'s single step, totalDistance ends at velocity * 0.1, not 0.
	/// </summary>
	public void Reset()
	{
		totalDistance = 0;
		SetTime(0);
	}

	/// <summary>
	/// Returns active blocks to the pool; OnEnable then rebuilds the whole pool.
	/// </summary>
	void OnDisable()
	{
		foreach (Block instance in activeInstances)
			instance.Active = false;
		activeInstances.Clear();
	}

	void OnEnable()
	{
		InstantiatePrefabs();
	}
}
