/*
 * Holds the life and respawn state of an agent. Die freezes the body and tilts or hides its child
 * visuals, and Respawn undoes that and returns the agent to its stored start pose. Checkpoint
 * decides which pose that is. A player death starts the GameController countdown, which later
 * calls Respawn on every agent through ResetBoard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AgentController : MonoBehaviour
{
	public bool enemy = false;
	bool dead = false;
	Rigidbody rb;
	Vector3 startPosition;
	/// <summary>
	/// The pose from Start is kept separately so that Checkpoint can fall back to it after
	/// startPosition has been moved.
	/// </summary>
	Vector3 originalStartPosition;
	Quaternion startRotation;
	Quaternion originalStartRotation;
	Animator anim;
    public ParticleSystem deathParticles;
    GameObject model;
    SphereCollider col;
    GameController gameController;
    FollowerController followerController;

	void Start()
	{
		col = GetComponent<SphereCollider>();
		rb = GetComponent<Rigidbody>();
		startPosition = transform.position;
		originalStartPosition = startPosition;
		startRotation = transform.rotation;
		originalStartRotation = startRotation;
		anim = GetComponentInChildren<Animator>();
		gameController = FindObjectOfType<GameController>();
		followerController = GetComponent<FollowerController>();
	}

    public void Die() {
        col.enabled = false;
        dead = true;
        rb.velocity = Vector3.zero;
        anim.enabled = false;
        rb.isKinematic = true;
        deathParticles.Play();
        // Children with a MeshRenderer are flipped over to show a corpse. Other children are
        // hidden, except particle systems, so the death particles stay visible.
        for(int i=0; i < transform.childCount; i++) {
            if(transform.GetChild(i).GetComponent<MeshRenderer>()) {
                transform.GetChild(i).localRotation = Quaternion.Euler(180, 90, -90);
            } else if(!transform.GetChild(i).GetComponent<ParticleSystem>()) {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            
        }

        if(CompareTag("Player")) {
            gameController.StartRespawnCountdown();
        }
    }

    public void Checkpoint() {
		if(followerController && !enemy) {
			// An ally that is alert and alive when a checkpoint is reached stores its current
			// pose, so it respawns near the player. Other allies go back to their original
			// placement, and enemies never change their pose here.
			if(followerController.IsAlert() && !dead) {
				startPosition = transform.position;
				startRotation = transform.rotation;
			} else {
				startPosition = originalStartPosition;
				startRotation = originalStartRotation;
			}
		}
    }

    public void Respawn() {
        col.enabled = true;
        dead = false;
        rb.isKinematic = false;
        anim.enabled = true;
        rb.velocity = Vector3.zero;
        transform.position = startPosition;
        transform.rotation = startRotation;
        for(int i=0; i < transform.childCount; i++) {
            if(transform.GetChild(i).GetComponent<MeshRenderer>()) {
                transform.GetChild(i).localRotation = Quaternion.Euler(-90, 0, 0);
            }
            if(!transform.GetChild(i).gameObject.activeSelf) {
                transform.GetChild(i).gameObject.SetActive(true);
            }

            ParticleSystem particleSystem = transform.GetChild(i).GetComponent<ParticleSystem>();
            if(particleSystem) {
                particleSystem.Stop();
            }
        }
		if(followerController) {
			followerController.Reset();
		}
    }

    public bool IsDead() {
        return dead;
    }

    public void SetSpawnPoint(Vector3 position) {
        startPosition = position;
    }
}
