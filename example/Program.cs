// The start: does Unity's part. Loads the scene in code, plays a frame, then one for each word typed
// (hit, miss, wave, any other word only plays it), and prints what the scene shows after each.
using System;
using System.Linq;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float FrameLength = 0.25f;

	public static void Main(string[] words)
	{
		var (scoring, villager, grid) = Load();
		// The first frame runs every Awake and Start before any word is acted on.
		Scene.Frame(FrameLength);
		foreach (string word in words)
		{
			if (word == "hit") scoring.Score();
			if (word == "miss") scoring.Miss();
			if (word == "wave") grid.Toggle = true;
			Scene.Frame(FrameLength);

			// Spawned copies are named after their prefab plus "(Clone)", so grouping counts how
			// many of each are still in the scene.
			var clones = Scene.Objects.Where(o => o.name.EndsWith("(Clone)")).GroupBy(o => o.name).Select(g => g.Key + " x" + g.Count());
			var heights = grid.Blocks.Cast<Transform>().Select(b => b.position.y).ToList();
			Console.WriteLine($"{word}: {scoring.GetComponent<Text>().text} | party {villager.GetComponent<Animator>().GetBool("Party")}, " +
				$"isPartying {villager.m_ThisAIRig.AI.WorkingMemory.GetItem<bool>("isPartying")} | {string.Join(", ", clones)} | " +
				$"radial waves {grid.RadialWaves.Count} | blocks {heights.Min():0.00} to {heights.Max():0.00}");
		}
	}

	// The scene as the editor holds it: fields set before the first frame's Awake
	public static (Scoring, Villager, WaveGrid) Load()
	{
		// Scene is static and each test calls Load again, so clearing drops the last scene's
		// objects; otherwise their behaviours would keep getting frames.
		Scene.Objects.Clear();
		var player = new GameObject("Player");
		player.transform.position = new Vector3(3.5f, 0, 7);

		var scoring = new GameObject("Score").AddComponent<Scoring>();
		scoring.gameObject.AddComponent<Text>();
		scoring.Player = player;
		scoring.stars = Prefab("stars");
		scoring.cherry = Prefab("cherry");
		scoring.rainbow = Prefab("rainbow");
		scoring.boat = Prefab("boat");

		var villager = new GameObject("Villager");
		villager.AddComponent<Animator>();
		villager.AddComponent<Villager>().target = Prefab("heart");
		villager.AddComponent<SetMounts>();
		var ai = new GameObject("AI");
		ai.transform.parent = villager.transform;
		ai.AddComponent<AIRig>().AI.Senses.Sensors.AddRange(new[] { new Sensor(), new Sensor() });

		var grid = new GameObject("Grid").AddComponent<WaveGrid>();
		grid.Camera = new GameObject("Camera").AddComponent<Camera>();
		grid.Disturbance = player.transform;
		grid.RadialWave = Prefab("wave");
		grid.RadialWave.AddComponent<RadialWave>();
		grid.Material = new Material();
		grid.Mesh = new Mesh();
		return (scoring, villager.GetComponent<Villager>(), grid);
	}

	// A prefab is an asset, not in the scene
	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		// The constructor adds every object to the scene; taking the prefab out keeps it from
		// getting Awake, Start and Update.
		Scene.Objects.Remove(prefab);
		return prefab;
	}
}
