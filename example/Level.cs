/*
 * Turns a loaded scene's name into objects: Load builds the Level1 course or the End scene's one
 * quit object, then prints the name. Each game object comes from Make, which places it under an
 * optional parent. Level1 then adds components and sets references in an order where each
 * referenced part already exists. Agent, Follower, Switch and Checkpoint assemble the repeated
 * kinds of object, and Box sizes their colliders.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the scenes in code, each script placed and its fields set as the Unity inspector would; Materials with
// plain names stand in for art. Level1 runs north from the player along x = 0.
public static class Level {
	/// <summary>
	/// Follower turns each into a one-bit mask with 1 &lt;&lt; n: layer 8 gives 256, layer 9 gives
	/// 512.
	/// </summary>
	public const int ObstacleLayer = 8, LedgeLayer = 9;

	/// <summary>
	/// Matches SceneManager.sceneLoaded, to which Program.Main adds it; any other scene name builds
	/// nothing but is still printed.
	/// </summary>
	public static void Load(Scene scene) {
		if(scene.name == "Level1") {
			Level1();
		} else if(scene.name == "End") {
			Make("CloseGame", 0, 0).AddComponent<CloseGameScript>();
		}
		Console.WriteLine($"Scene {scene.name} loaded.");
	}

	static void Level1() {
		// Height is passed by name because the fourth parameter is the parent. Euler(45, 0, 0)
		// tilts the camera's forward from (0, 0, 1) to about (0, -0.71, 0.71).
		GameObject camera = Make("MainCamera", 0, -10, y: 12);
		camera.tag = "MainCamera";
		camera.transform.rotation = Quaternion.Euler(45, 0, 0);
		camera.AddComponent<Camera>();

		GameController game = Make("GameController", 0, 0).AddComponent<GameController>();
		game.followerLabel = Make("FollowerLabel", 0, 0).AddComponent<Text>();
		game.followerLabel.text = "0";
		game.healthBar = Make("HealthBar", 0, 0).AddComponent<RectTransform>();

		AgentController player = Agent("Player", 0, 0, false);
		player.gameObject.tag = "Player";
		// The root has no Animator, so this finds the mesh child's; the "action" trigger then
		// reports the "Action" tag for 0.5 s.
		player.GetComponentInChildren<Animator>().AddTriggerState("action", "Action", 0.5f);
		PlayerController playerController = player.gameObject.AddComponent<PlayerController>();
		playerController.moveSpeed = 7f;
		playerController.actionSymbol = Make("ActionSymbol", 0, 0, player.transform, 2);
		playerController.actionSymbol.SetActive(false);

		Follower("Ally1", -3, 6, false);
		Follower("Ally2", 0, 7, false);
		Follower("Ally3", 3, 6, false);
		Follower("Ally4", -16, 2, false);
		// Spanning z -2 to 6 at x -12, the wall lies across the line from the origin to Ally4 at
		// (-16, 2), which crosses x = -12 at z = 1.5.
		GameObject wall = Make("Wall", -12, 2);
		wall.layer = ObstacleLayer;
		Box(wall, 1, 4, 8, false);

		FollowerController predator = Follower("Predator", -12, 36, true);
		GameObject jaws = Make("PredatorJaws", 0, 0, predator.transform);
		jaws.AddComponent<AttackTrigger>();
		SphereCollider bite = jaws.AddComponent<SphereCollider>();
		bite.isTrigger = true;
		bite.radius = 1f;

		GameObject wolf = Make("Wolf", 20, 20);
		wolf.AddComponent<Rigidbody>();
		wolf.AddComponent<SphereCollider>();
		wolf.AddComponent<WolfController>();

		GameObject bulldozer = Make("Bulldozer", 8, 4);
		bulldozer.AddComponent<Rigidbody>();
		bulldozer.AddComponent<Animator>();
		BulldozerController bulldozerController = bulldozer.AddComponent<BulldozerController>();
		// A child at local x -2.5, so world (5.5, 0, 4) while the bulldozer is unturned.
		Switch("BulldozerSwitch", -2.5f, 0, bulldozer.transform).bulldozer = bulldozerController;
		GameObject shredder = Make("Shredder", 0, 1.5f, bulldozer.transform);
		shredder.AddComponent<TreeShredder>();
		bulldozerController.shredCollider = Box(shredder, 3, 2, 1, true);
		// z = 6 + 2i puts trees at z 8, 10 and 12 on x = 8.
		for(int i = 1; i <= 3; i++) {
			GameObject tree = Make("Tree" + i, 8, 6 + 2 * i);
			tree.tag = "Tree";
			Box(tree, 1, 4, 1, false);
		}

		GameObject deadTree = Make("DeadTree", -6, 8);
		Switch("DeadTreeSwitch", 2, 0, deadTree.transform).deadTree = deadTree.AddComponent<DeadTreeController>();

		GameObject barrier = Make("Barrier", 0, 16);
		Box(barrier, 6, 3, 1, false);
		BarrierController barrierController = barrier.AddComponent<BarrierController>();
		barrierController.nFollowers = 3;
		barrierController.icon = Make("BarrierIcon", 0, 0, barrier.transform, 3);
		barrierController.textMesh = Make("BarrierSign", 3.5f, 0, barrier.transform).AddComponent<TextMesh>();
		barrierController.movingBarrier = Make("BarrierDoor", 0, 0, barrier.transform).transform;
		barrierController.movingBarrier.localRotation = Quaternion.Euler(-90, 0, 0);
		Switch("BarrierSwitch", 3, 14, null).barrier = barrierController;

		// Raised 0.25 with a 0.5-tall box, the ledge spans y 0 to 0.5; its layer is the one in
		// each follower's jump mask.
		GameObject ledge = Make("Ledge", 0, 20, y: 0.25f);
		ledge.layer = LedgeLayer;
		Box(ledge, 8, 0.5f, 1, false);

		Checkpoint("Checkpoint", 0, 24);

		// An empty marker holding the truck's start pose, yawed 90 degrees; TruckRespawn, 40 east
		// on the same z, keeps a reference to it.
		Transform truckStart = Make("TruckStart", -20, 30).transform;
		truckStart.rotation = Quaternion.Euler(0, 90, 0);
		GameObject truck = Make("Truck", -20, 30);
		truck.transform.rotation = truckStart.rotation;
		Box(truck, 2, 2, 2, true);
		truck.AddComponent<TruckController>();
		GameObject truckRespawn = Make("TruckRespawn", 20, 30);
		Box(truckRespawn, 1, 4, 4, true);
		truckRespawn.AddComponent<TruckRespawn>().respawnPoint = truckStart;

		GameObject finish = Make("Finish", 0, 42);
		Box(finish, 4, 2, 2, true);
		finish.AddComponent<FinishController>().nextScene = "End";
	}

	/// <summary>
	/// With worldPositionStays false the local values stand, so the position set next is relative
	/// to the parent, or to the world when there is none. y comes last and defaults to 0.
	/// </summary>
	public static GameObject Make(string name, float x, float z, Transform parent = null, float y = 0) {
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent, false);
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	public static BoxCollider Box(GameObject o, float x, float y, float z, bool trigger) {
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// A root with body, sphere collider and AgentController; a mesh child pitched -90 about x
	/// holds the renderer and Animator.
	/// </summary>
	static AgentController Agent(string name, float x, float z, bool enemy) {
		GameObject o = Make(name, x, z);
		o.AddComponent<Rigidbody>();
		o.AddComponent<SphereCollider>();
		GameObject mesh = Make(name + "Mesh", 0, 0, o.transform);
		mesh.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		mesh.AddComponent<MeshRenderer>();
		mesh.AddComponent<Animator>();
		AgentController agent = o.AddComponent<AgentController>();
		agent.enemy = enemy;
		agent.deathParticles = Make(name + "Particles", 0, 0, o.transform).AddComponent<ParticleSystem>();
		return agent;
	}

	static FollowerController Follower(string name, float x, float z, bool enemy) {
		AgentController agent = Agent(name, x, z, enemy);
		FollowerController follower = agent.gameObject.AddComponent<FollowerController>();
		follower.enemy = enemy;
		follower.obstacleLayers = 1 << ObstacleLayer;
		follower.alertIcon = Make(name + "Alert", 0, 0, agent.transform, 2);
		follower.alertIcon.SetActive(false);
		agent.gameObject.AddComponent<JumpController>().collisionLayers = 1 << LedgeLayer;
		return follower;
	}

	public static void Checkpoint(string name, float x, float z) {
		GameObject checkpoint = Make(name, x, z);
		Box(checkpoint, 2, 2, 2, true);
		checkpoint.AddComponent<Animator>();
		Make(name + "Mesh", 0, 0, checkpoint.transform).AddComponent<MeshRenderer>();
		CheckPointController controller = checkpoint.AddComponent<CheckPointController>();
		controller.activeMaterial = new Material { name = "CheckpointOn" };
		controller.inactiveMaterial = new Material { name = "CheckpointOff" };
	}

	static ActionTrigger Switch(string name, float x, float z, Transform parent) {
		GameObject o = Make(name, x, z, parent);
		Box(o, 2, 2, 2, true);
		ActionTrigger trigger = o.AddComponent<ActionTrigger>();
		trigger.actionSymbol = o.AddComponent<MeshRenderer>();
		trigger.activeMaterial = new Material { name = "SwitchOn" };
		trigger.inactiveMaterial = new Material { name = "SwitchOff" };
		return trigger;
	}
}
