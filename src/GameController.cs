/*
 * Tracks follower count and health, updates the health bar and follower label, and resets the
 * level after the player dies. FollowerController changes the count and health, and
 * AgentController starts the respawn countdown. Once the delay passes, Update calls ResetBoard and
 * restores full health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
	public Text followerLabel;
	public FollowerController[] followers;
	PlayerController player;
	GameObject[] trees;
	int followerCount = 0;
	public float damageSmoothing = 0.15f;
	public RectTransform healthBar;
	float health = 100f;
	bool respawn = false;
	float respawnTimer;
	public float respawnDelay = 2.5f;

    // Start is called before the first frame update
    void Start()
    {
		player = FindObjectOfType<PlayerController>();
		trees = GameObject.FindGameObjectsWithTag("Tree");
    }

	public void UpdateFollowerCount(int number) {
		followerCount += number;
		// Only gains heal: each new follower adds 10 health, capped at 100. Losses change only the
		// count.
		if(number > 0) {
			health += 10f;
			if(health > 100f) {
				health = 100f;
			}
		}
		followerLabel.text = followerCount.ToString();
	}

	public void GetHit(float damage) {
		health -= damage;
		if(health <= 0) {
			health = 0;
			followerCount = 0;
			player.Die();
		}
	}

	public int GetFollowerCount() {
		return followerCount;
	}

    // Update is called once per frame
    void Update()
    {
		// The bar eases toward its target each frame. With smoothing 0.15 and health 80, a full
		// bar goes from scale 1 to 0.97 on the first frame.
		healthBar.localScale = new Vector3(Mathf.Lerp(healthBar.localScale.x, health / 100f, damageSmoothing), 1f, 1f);

        if(respawn && Time.time > respawnTimer + respawnDelay) {
			ResetBoard();
			followerCount = 0;
			// Called with zero only to refresh the label with the cleared count.
			UpdateFollowerCount(0);
			health = 100f;
			respawn = false;
		}
    }

	void ResetBoard() {
		AgentController[] agents = FindObjectsOfType<AgentController>();
		for(int j=0; j < agents.Length; j++) {
			agents[j].Respawn();
		}

		for(int i=0; i < trees.Length; i++) {
			trees[i].SetActive(true);
		}

		BulldozerController[] bulldozers = FindObjectsOfType<BulldozerController>();
		for(int k=0; k < bulldozers.Length; k++) {
			bulldozers[k].Respawn();
		}

		DeadTreeController[] deadTrees = FindObjectsOfType<DeadTreeController>();
		for(int l=0; l < deadTrees.Length; l++) {
			deadTrees[l].Respawn();
		}
	}

	public void StartRespawnCountdown() {
		respawnTimer = Time.time;
		respawn = true;
	}
}
