/*
 * Drives the player through Level1 with simulated axis and button input, then checks movement,
 * switch prompts and the follower-gated barrier. Each test sets positions or rotations, advances
 * time with Engine.Run, and asserts on physics, transforms, materials and UI objects found by
 * name.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest {
	[Fact]
	public void AxisInputMovesThePlayerByTheCameraYawNoFasterOnADiagonal() {
		// A camera yaw of 90 degrees turns forward input toward +x, so full Vertical input gives
		// about 7 units per second along x and none along z.
		Find("MainCamera").transform.rotation = Quaternion.Euler(45, 90, 0);
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Rigidbody body = Get<Rigidbody>("Player");
		Assert.Equal(7f, body.velocity.x, 1);
		Assert.Equal(0f, body.velocity.z, 2);
		Assert.Equal(90f, Find("Player").transform.rotation.eulerAngles.y, 1);
		Assert.Equal(1f, Get<Animator>("PlayerMesh").GetFloat("moveSpeed"), 2);

		// With both axes at 1 the speed stays 7 rather than growing by the diagonal length, and
		// the heading becomes 90 plus 45, so 135 degrees.
		Input.SetAxis("Horizontal", 1);
		Engine.Run(1);
		Assert.Equal(7f, body.velocity.magnitude, 1);
		Assert.Equal(135f, Find("Player").transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void ASwitchPromptsWhileThePlayerIsInItAndActionStartsTheBulldozer() {
		Find("Bulldozer").transform.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 switchPosition = Position("BulldozerSwitch");
		Find("Player").transform.position = switchPosition;
		Engine.Run(0.1f);
		Assert.True(Find("ActionSymbol").activeSelf);
		Assert.Equal("SwitchOn", Get<MeshRenderer>("BulldozerSwitch").material.name);

		Put("Player", 0, 0);
		Engine.Run(0.3f);
		Assert.False(Find("ActionSymbol").activeSelf);
		Assert.Equal("SwitchOff", Get<MeshRenderer>("BulldozerSwitch").material.name);

		// The player must stand in the switch for a step before Action is pressed.
		Find("Player").transform.position = switchPosition;
		Engine.Run(0.1f);
		Input.PressButton("Action");
		Engine.Run(1);
		Assert.False(Find("BulldozerSwitch").activeSelf);
		Assert.True(Find("Shredder").activeSelf);
		Assert.Equal(6f, Get<Rigidbody>("Bulldozer").velocity.x, 3);
		Assert.True(Position("Bulldozer").x > 13);
	}

	[Fact]
	public void ActionAtTheDeadTreeSwitchFellsItToExactlyNinetyDegrees() {
		Find("Player").transform.position = Position("DeadTreeSwitch");
		Engine.Run(0.1f);
		Input.PressButton("Action");
		Engine.Run(3);
		Assert.False(Find("DeadTreeSwitch").activeSelf);
		Assert.Equal(90f, Find("DeadTree").transform.rotation.eulerAngles.x, 3);
	}

	[Fact]
	public void TheBarrierOpensOnlyForEnoughFollowers() {
		// Moving Ally3 away leaves too few followers, so the prompt stays hidden and Action leaves
		// the barrier collider on.
		Put("Ally3", 100, 0);
		Put("Player", 3, 14);
		Engine.Run(0.5f);
		Assert.Equal("3", Get<TextMesh>("BarrierSign").text);
		Assert.False(Find("ActionSymbol").activeSelf);
		Input.PressButton("Action");
		Engine.Run(0.6f);
		Assert.True(Get<BoxCollider>("Barrier").enabled);
		Assert.True(Find("BarrierIcon").activeSelf);

		Put("Ally3", 3, 12);
		Engine.Run(0.5f);
		Assert.True(Find("ActionSymbol").activeSelf);
		Input.PressButton("Action");
		Engine.Run(1);
		Assert.False(Get<BoxCollider>("Barrier").enabled);
		Assert.False(Find("BarrierIcon").activeSelf);
		Assert.True(Find("BarrierDoor").transform.forward.z < -0.99f);
	}
}
