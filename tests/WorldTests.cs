/*
 * Checks hazards and scene flow in Level1 and End: the truck, the shredder, the finish, the
 * end-scene quit timer and the wolf's line of sight. Each test places objects with Put or
 * Level.Make and advances time with Engine.Run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : LevelTest {
	[Fact]
	public void ATruckDrivesForwardKillsAnAgentAndIsSentBack() {
		// Ally4 is placed on the truck's route; the truck reaches x -10 after one second, kills
		// Ally4 within the next, then heads back past -15.
		Put("Ally4", -5, 30);
		Engine.Run(1);
		Assert.Equal(-10f, Position("Truck").x, 1);
		Engine.Run(1);
		Assert.True(Dead("Ally4"));
		Engine.Run(2.2f);
		Assert.True(Position("Truck").x < -15);
	}

	[Fact]
	public void AnActiveShredderDisablesTreesAndKillsAgents() {
		Put("Player", -100, -100);
		Put("Ally4", 8, 15);
		Engine.Step();
		Get<BulldozerController>("Bulldozer").Activate();
		Engine.Run(2.5f);
		Assert.False(Find("Tree1").activeSelf);
		Assert.False(Find("Tree3").activeSelf);
		Assert.True(Dead("Ally4"));
	}

	[Fact]
	public void TheFinishLoadsTheNextSceneForThePlayerOnly() {
		Put("Ally4", 0, 42);
		Engine.Run(0.1f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Put("Player", 0, 42);
		Engine.Run(0.1f);
		Assert.Equal("End", SceneManager.GetActiveScene().name);
		Assert.NotNull(Get<CloseGameScript>("CloseGame"));
	}

	[Fact]
	public void TheGameQuitsAfterWaitTimeNotBefore() {
		// Quit must fire between 4.9 and 5.1 seconds after End loads.
		bool quit = false;
		Application.quitting += () => quit = true;
		SceneManager.LoadScene("End");
		Engine.Step();
		Engine.Run(4.9f);
		Assert.False(quit);
		Engine.Run(0.2f);
		Assert.True(quit);
	}

	[Fact]
	public void TheWolfChasesAPlayerInViewButNotBehindAWall() {
		Put("Wolf", -10, -10);
		GameObject wall = Level.Make("DefaultWall", -5, -5);
		Level.Box(wall, 2, 4, 2, false);
		Engine.Run(1);
		Assert.Equal(new Vector3(-10, 0, -10), Position("Wolf"));
		wall.SetActive(false);
		Engine.Run(1);
		Assert.True(Vector3.Distance(Position("Wolf"), Position("Player")) < 10);
	}
}
