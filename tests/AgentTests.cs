/*
 * Checks Level1's creature rules by stepping the stub engine: following in sight, healing,
 * dropping off, predator meals, follower losses, death and reset, checkpoint spawns and ledge
 * hops. Engine.Run rounds seconds to 0.02 s frames, so Run(0.1f) is 5 steps. Helpers such as Put,
 * Dead and Health come from LevelTest.
 */
using UnityEngine;
using Xunit;

public class AgentTests : LevelTest {
	// Stops on the frame of the reset, before anything has moved from its spawn.
	static void StepUntilRespawn() {
		for(int i = 0; i < 200 && Dead("Player"); i++) {
			Engine.Step();
		}
		Assert.False(Dead("Player"));
	}

	[Fact]
	public void AlliesInSightFollowAndHealAndDropOffOutOfSight() {
		Get<GameController>("GameController").GetHit(25);
		Put("Ally3", 100, 0);
		Engine.Run(0.1f);
		Assert.Equal("2", Followers);
		Assert.True(Find("Ally1Alert").activeSelf);
		// Ally4 stays unalerted: the wall on the obstacle layer lies across its line of sight from
		// the origin.
		Assert.False(Find("Ally4Alert").activeSelf);
		Engine.Run(2);
		Assert.Equal(0.95f, Health, 2);

		Put("Ally3", 0, 3);
		Engine.Run(2);
		Assert.Equal("3", Followers);
		Assert.Equal(1f, Health, 2);

		// Out of sight, the followers hold for 2.5 s but are gone by 3.5 s, with alerts cleared.
		Put("Player", 0, -100);
		Engine.Run(2.5f);
		Assert.Equal("3", Followers);
		Engine.Run(1);
		Assert.Equal("0", Followers);
		Assert.False(Find("Ally1Alert").activeSelf);
	}

	[Fact]
	public void APredatorEatsOnePreyPerMealAndNeverAnEnemy() {
		Put("Player", -100, -100);
		Put("Ally1", -12, 36);
		Engine.Run(0.1f);
		Assert.True(Dead("Ally1"));
		Assert.False(Dead("Predator"));
		Put("Ally2", Position("Predator").x, Position("Predator").z);
		// A second prey put on the predator 4.8 s after the first meal survives, yet dies once 0.2
		// s more have passed.
		Engine.Run(4.8f);
		Assert.False(Dead("Ally2"));
		Put("Ally2", Position("Predator").x, Position("Predator").z);
		Engine.Run(0.2f);
		Assert.True(Dead("Ally2"));
	}

	[Fact]
	public void AnAllyKilledWhileFollowingCostsAFollowerAndTwentyHealth() {
		Engine.Run(0.2f);
		Put("Predator", Position("Ally1").x, Position("Ally1").z);
		Engine.Run(2);
		Assert.True(Dead("Ally1"));
		Assert.Equal("2", Followers);
		// 0.8 is 20 below full: the death test shows that a hit of 99 leaves the player alive and
		// 1 more kills.
		Assert.Equal(0.8f, Health, 2);
	}

	[Fact]
	public void HealthAtZeroKillsThePlayerAndTheBoardResetsAfterTheDelay() {
		Engine.Run(0.2f);
		Get<BulldozerController>("Bulldozer").Activate();
		Find("BulldozerSwitch").SetActive(false);
		Get<DeadTreeController>("DeadTree").Activate();
		Find("DeadTreeSwitch").SetActive(false);
		Engine.Run(2);
		Assert.False(Find("Tree3").activeSelf);
		GameController game = Get<GameController>("GameController");
		game.GetHit(99);
		Assert.False(Dead("Player"));
		game.GetHit(1);
		Assert.True(Dead("Player"));
		Engine.Run(2.4f);
		Assert.True(Health < 0.01f);
		Assert.True(Get<ParticleSystem>("PlayerParticles").isPlaying);

		StepUntilRespawn();
		Assert.Equal(Vector3.zero, Position("Player"));
		Assert.Equal(new Vector3(-3, 0, 6), Position("Ally1"));
		Assert.False(Get<ParticleSystem>("PlayerParticles").isPlaying);
		Assert.True(Find("Tree3").activeSelf);
		Assert.Equal(new Vector3(8, 0, 4), Position("Bulldozer"));
		Assert.True(Find("BulldozerSwitch").activeSelf);
		Assert.False(Find("Shredder").activeSelf);
		// Degrees maps angles into [0, 360), so a tiny negative angle on the upright tree reads 0,
		// not 360.
		Assert.Equal(0f, Find("DeadTree").transform.rotation.eulerAngles.x);
		Assert.True(Find("DeadTreeSwitch").activeSelf);
		Assert.Equal("3", Followers);
		Engine.Run(2);
		Assert.Equal(1f, Health, 2);
	}

	[Fact]
	public void TheCheckpointMovesTheSpawnsAndLightsAlone() {
		Level.Checkpoint("Checkpoint2", 0, -20);
		Engine.Run(0.2f);
		Put("Player", 0, -20);
		Engine.Step();
		Assert.Equal("CheckpointOn", Get<MeshRenderer>("Checkpoint2Mesh").material.name);
		Get<AgentController>("Ally3").Die();
		Engine.Step();
		Put("Player", 0, 24);
		Engine.Step();
		// This is Ally1's place when the player reaches the first checkpoint. Ally3, dead by then,
		// later returns to its Level1 spawn at (3, 6).
		Vector3 spot = Position("Ally1");
		Assert.Equal("CheckpointOn", Get<MeshRenderer>("CheckpointMesh").material.name);
		Assert.Equal("CheckpointOff", Get<MeshRenderer>("Checkpoint2Mesh").material.name);

		Get<GameController>("GameController").GetHit(100);
		StepUntilRespawn();
		Assert.Equal(new Vector3(0, 0, 24), Position("Player"));
		Assert.Equal(spot, Position("Ally1"));
		Assert.Equal(new Vector3(3, 0, 6), Position("Ally3"));
	}

	[Fact]
	public void AFastAgentHopsALowLedgeButNotAHighWall() {
		Put("Player", -100, -100);
		GameObject wall = Level.Make("HighWall", 30, 20);
		wall.layer = Level.LedgeLayer;
		Level.Box(wall, 4, 4, 1, false);
		Put("Ally1", 0, 18);
		Put("Ally2", 30, 18);
		Get<Rigidbody>("Ally1").velocity = Get<Rigidbody>("Ally2").velocity = new Vector3(0, 0, 5);
		// Both start 2 short of a box on the ledge layer, sent north at 5 units a second. Only the
		// one facing the 0.5-high ledge rises, not the one facing the 4-high wall.
		Engine.Run(0.3f);
		Assert.True(Position("Ally1").y > 0.3f);
		Assert.Equal(0f, Position("Ally2").y);
	}

	[Fact]
	public void APredatorIsSlowedForSlowTimeAfterAHop() {
		foreach(string ally in new[] { "Ally1", "Ally2", "Ally3" }) {
			Find(ally).SetActive(false);
		}
		Put("Player", 0, 35);
		Put("Predator", 0, 16);
		Rigidbody body = Get<Rigidbody>("Predator");
		// Steps until the predator's vertical speed turns upward at its hop, for at most 100
		// frames or 2 s.
		for(int i = 0; i < 100 && body.velocity.y <= 0; i++) {
			Engine.Step();
		}
		Engine.Run(0.8f);
		Assert.True(new Vector3(body.velocity.x, 0, body.velocity.z).magnitude < 1);
		Engine.Run(1);
		Assert.True(new Vector3(body.velocity.x, 0, body.velocity.z).magnitude > 4);
	}
}
