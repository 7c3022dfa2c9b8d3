using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from Level1 as the start loads it; Start has not run yet, so a test may move parts first.
public abstract class LevelTest {
	static LevelTest() {
		SceneManager.sceneLoaded += Level.Load;
	}

	protected LevelTest() {
		Engine.Clear();
		Random.InitState(1);
		SceneManager.LoadScene("Level1");
		Engine.Step();
	}

	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
	protected static Vector3 Position(string name) => Find(name).transform.position;
	protected static bool Dead(string name) => Get<AgentController>(name).IsDead();
	protected static string Followers => Get<Text>("FollowerLabel").text;
	protected static float Health => Find("HealthBar").transform.localScale.x;

	protected static void Put(string name, float x, float z) {
		Find(name).transform.position = new Vector3(x, 0, z);
	}
}
