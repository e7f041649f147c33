/*
 * Each test rebuilds the scene with Program.Load and plays one frame. It then drives hits, misses,
 * wave toggles and extra frames, and checks the HUD text, the spawned clones, the villager's party
 * state, and the block and camera positions. Hit and Miss play a frame after each call so that the
 * scripts react before the asserts run.
 */
using System.Linq;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is static: the tests share one class, so none run in parallel
public class GameTests
{
	readonly Scoring scoring;
	readonly Villager villager;
	readonly WaveGrid grid;

	/// <summary>
	/// xUnit builds a new instance for each test, and Load clears Scene.Objects, so each test
	/// starts from a fresh scene whose Awake and Start have already run.
	/// </summary>
	public GameTests()
	{
		(scoring, villager, grid) = Program.Load();
		Play(1);
	}

	string Hud => scoring.GetComponent<Text>().text;
	Vector3 Player => scoring.Player.transform.position;
	static GameObject[] Clones(string name) => Scene.Objects.Where(o => o.name == name + "(Clone)").ToArray();
	static void Play(int frames) { for (int i = 0; i < frames; i++) Scene.Frame(Program.FrameLength); }
	void Hit(int times) { for (int i = 0; i < times; i++) { scoring.Score(); Play(1); } }
	void Miss() { scoring.Miss(); Play(1); }

	[Fact]
	public void HitsCountTheComboAndEveryThirdRaisesRad()
	{
		Hit(2);
		Assert.Equal("Rad: 1  Combo: 2", Hud);
		Hit(1);
		Assert.Equal("Rad: 2  Combo: 3", Hud);
		Assert.Equal(Player, Clones("stars").Single().transform.position);
	}

	[Fact]
	public void EachRadSpawnsItsEffectsAndSomeThirdHitABoat()
	{
		Hit(6);
		Assert.Equal(-90, Clones("cherry").Single().transform.rotation.eulerAngles.x);
		Hit(3);
		Assert.Single(Clones("rainbow"));
		Hit(3);
		Assert.Equal(new[] { 2, 2, 2 }, new[] { "stars", "rainbow", "cherry" }.Select(n => Clones(n).Length));
		// This runs at most 60 rounds of three hits and stops at the first boat clone; Rad must
		// still be 5 afterwards.
		for (int i = 0; i < 60 && Clones("boat").Length == 0; i++) Hit(3);
		Assert.Equal(5, scoring.Rad);
		Vector3 boat = Clones("boat")[0].transform.position - Player;
		// The boat must lie 10 units from the player across x and z, since 10² = 100, checked to
		// two decimals.
		Assert.Equal(100, boat.x * boat.x + boat.z * boat.z, 2);
	}

	[Fact]
	public void AMissEndsTheComboAndLowersRadNotBelowOne()
	{
		Hit(4);
		Miss();
		Assert.Equal("Rad: 1  Combo: 0", Hud);
		Miss();
		Assert.Equal(1, scoring.Rad);
	}

	[Fact]
	public void TheVillagerPartiesWithOneHeartWhileRadIsAboveTwo()
	{
		(bool, bool) Party() => (villager.GetComponent<Animator>().GetBool("Party"), villager.m_ThisAIRig.AI.WorkingMemory.GetItem<bool>("isPartying"));
		Hit(6);
		Play(5);
		Assert.Equal((true, true), Party());
		Assert.Single(Clones("heart"));
		Miss();
		Assert.Equal((false, false), Party());
		// The heart must outlast the miss frame and three more, then be gone one frame later,
		// after 4 × 0.25 = 1 second.
		Play(3);
		Assert.Single(Clones("heart"));
		Play(1);
		Assert.Empty(Clones("heart"));
	}

	[Fact]
	public void SetMountsMountsTheRigOnTheVillager()
	{
		AI ai = villager.m_ThisAIRig.AI;
		Assert.Same(villager.gameObject, ai.Body);
		Assert.All(ai.Senses.Sensors, s => Assert.Same(villager.transform, s.MountPoint));
	}

	[Fact]
	public void TheGridFollowsTheDisturbanceAndRidesTheSineWave()
	{
		Play(3);
		// Distinct counts each block transform once before requiring 25 × 25 = 625 of them with
		// the grid's material and mesh.
		Transform[] blocks = grid.Blocks.Cast<Transform>().Distinct().ToArray();
		Assert.Equal(25 * 25, blocks.Count(b => b.GetComponent<MeshRenderer>().sharedMaterial == grid.Material && b.GetComponent<MeshFilter>().sharedMesh == grid.Mesh));
		Assert.Equal(Player + grid.GridOffset, grid.Camera.transform.position);
		Assert.Equal(Player + grid.GridOffset - grid.CameraOffset, grid.transform.position);
		Assert.All(blocks, b => Assert.InRange(b.position.y, -grid.Height, grid.Height));
	}

	[Fact]
	public void ARadialWaveLiftsTheBlocksFlattensAndLeaves()
	{
		grid.Toggle = true;
		Play(1);
		RadialWave wave = grid.RadialWaves.Single();
		Assert.Equal((Player, 4f, 50f), (wave.transform.position, wave.StartHeight, wave.Speed));
		Play(2);
		Assert.Contains(grid.Blocks.Cast<Transform>(), b => b.position.y > grid.Height);
		float height = wave.Height;
		grid.Toggle = true;
		Play(1);
		// Each frame Radius grows by Speed × 0.25, so Height = StartHeight × (1 − Radius /
		// Falloff) shrinks.
		Assert.True(wave.Height < height);
		for (int i = 0; i < 100 && grid.RadialWaves.Count > 0; i++) Play(1);
		Assert.True(wave.Radius > wave.Falloff);
		Assert.Empty(Clones("wave"));
	}
}
