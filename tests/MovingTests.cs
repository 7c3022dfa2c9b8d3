using UnityEngine;
using Xunit;

public class MovingTests : LevelTest {
	[Fact]
	public void AxisInputMovesThePlayerByTheCameraYawNoFasterOnADiagonal() {
		Find("MainCamera").transform.rotation = Quaternion.Euler(45, 90, 0);
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Rigidbody body = Get<Rigidbody>("Player");
		Assert.Equal(7f, body.velocity.x, 1);
		Assert.Equal(0f, body.velocity.z, 2);
		Assert.True(Find("Player").transform.position.x > 5);
		Assert.Equal(90f, Find("Player").transform.rotation.eulerAngles.y, 1);
		Assert.Equal(1f, Find("PlayerMesh").GetComponent<Animator>().GetFloat("moveSpeed"), 2);

		Input.SetAxis("Horizontal", 1);
		Engine.Run(1);
		Assert.Equal(7f, body.velocity.magnitude, 1);
		Assert.Equal(135f, Find("Player").transform.rotation.eulerAngles.y, 1);
	}
}
