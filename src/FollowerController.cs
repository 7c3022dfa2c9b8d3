using UnityEngine;

public class FollowerController : MonoBehaviour
{
	static int animatorParamMoveSpeed = Animator.StringToHash("moveSpeed");

	[Header("Ally Parameters")]
	public bool enemy = false;
	[Header("Animation")]
	public GameObject alertIcon;
	bool alert = false;
	bool eating = false;
	float lastEat;
	float lastAlert;
	Vector3 lastPos;
	public LayerMask obstacleLayers;
	PlayerController player;
	Rigidbody playerRb;
	[Header("Move Parameters")]
	public float moveSpeed = 6f;
	public float slowMultiplier = 0.1f;
	public float randomMove = 20f;
	public float randomTime = 0.4f;
	public float moveSmoothing = 0.2f;
	public float moveThreshold = 0.05f;
	float lastTime;
	Vector3 moveDir;
	Rigidbody rb;
	SphereCollider col;
	Animator animatorController;
	GameController gameController;
	[Header("Vision Parameters")]
	public float seeDistance = 20f;
	public float alertVisionMultiplier = 2f;
	public float alertTime = 3f;
	public float extraSeek = 3f;
	public float stopDistance = 3f;
	public float slowDistance = 6f;
	AgentController agentController;
	[Header("Enemy Parameters")]
	public float eatTime = 5f;
	public float attackSmoothing = 0.2f;
	JumpController jumpController;

    // Start is called before the first frame update
    void Start()
    {
		// Negative times let the first Update act at once instead of waiting a full interval.
		lastTime = -randomTime;
		lastEat = -eatTime;
		rb = GetComponent<Rigidbody>();
		col = GetComponent<SphereCollider>();
		player = FindObjectOfType<PlayerController>();
		playerRb = player.GetComponent<Rigidbody>();
		animatorController = GetComponentInChildren<Animator>();
		gameController = FindObjectOfType<GameController>();
		agentController = GetComponent<AgentController>();
		jumpController = GetComponent<JumpController>();
    }

    // Update is called once per frame
    void Update()
    {
		// An ally that was following when it died costs one follower and 20 health, applied only
		// once since alert is then cleared.
		if(agentController.IsDead()) {
			if(alert && !enemy) {
				gameController.UpdateFollowerCount(-1);
				gameController.GetHit(20f);
				alert = false;
			}
			return;
		}

		float t = Time.time;

		// Allies drop their follow as soon as the player dies, without adjusting the follower
		// count; the reset sets it back to 0.
		if(player.IsDead() && !enemy) {
			alert = false;
			return;
		}

        // Vision and steering are only re-run every randomTime seconds; between runs moveDir keeps
        // its last value.
        if(t > lastTime + randomTime) {
			
			Vector3 playerPos = player.transform.position;
			float distToPlayer = Vector3.Distance(transform.position, playerPos);
			bool canSeePlayer = false;

			if(!eating) {
				// Update position if enough time has passed
				lastTime = t;
				// Can the enemy see the player
				canSeePlayer = CanSeePlayer(playerPos, distToPlayer);
				if(canSeePlayer) {
					// If we couldn't see the player we are alerted
					if(!alert && !enemy) {
						gameController.UpdateFollowerCount(1);
					}
					alert = true;
					alertIcon.SetActive(true);
					lastAlert = t;
				} else if(t > lastAlert + alertTime) {
					// If enough time has passed without seeing the player lose the alert
					if(alert && !enemy) {
						gameController.UpdateFollowerCount(-1);
					}
					alert = false;
					alertIcon.SetActive(false);
				}
			} else {
				// While eating, the slow-down distance is measured to the prey spot instead of to
				// the player.
				distToPlayer = Vector3.Distance(transform.position, lastPos);
			}

			if(alert || eating) {
				// Set current velocity if we are alert or eating
				moveDir = (Quaternion.AngleAxis((-1+2*Random.value)*randomMove, Vector3.up) * (lastPos - transform.position).normalized) * moveSpeed * ((enemy && jumpController.IsSlow()) ? slowMultiplier : 1f);
				if((!enemy && canSeePlayer) || eating) {
					if(distToPlayer < slowDistance) {
						// Scales linearly from full speed at slowDistance to zero at stopDistance
						// and reverses inside it; with 3 and 6, a distance of 4.5 gives half speed
						// and 2 gives -1/3.
						moveDir *= (distToPlayer - stopDistance) / (slowDistance - stopDistance);
						// For allies make sure to not run into the player
						if(!enemy) {
							// Caps ally speed at the player's; a stationary player gives an
							// infinite ratio, which reduces moveDir to zero.
							float playerRatio = moveDir.magnitude / playerRb.velocity.magnitude;
							if(playerRatio > 1f) {
								moveDir /= playerRatio;
							}
						}
					}
				}
			}
		}

        if(eating && t > lastEat + eatTime) {
			eating = false;
		}
    }

	void FixedUpdate() {
		if(agentController.IsDead()) {
			return;
		}

		if(alert || eating) {
			// Move in that direction, using a smooth transition between current velocity
			rb.velocity = Vector3.Lerp(rb.velocity, new Vector3(moveDir.x, rb.velocity.y, moveDir.z), moveSmoothing);
		}

		if(!eating) {
			animatorController.SetFloat(animatorParamMoveSpeed, rb.velocity.magnitude / moveSpeed);
			if(rb.velocity.magnitude > moveThreshold) {
				transform.rotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(rb.velocity, Vector3.up), Vector3.up);
			}
		} else {
			// Faces the prey while eating, whatever way it moves.
			transform.rotation = Quaternion.LookRotation(Vector3.ProjectOnPlane((lastPos - transform.position), Vector3.up), Vector3.up);
		}
    }

	bool CanSeePlayer(Vector3 playerPos, float distance) {
		// If player is too far don't even bother to check
		if(distance > seeDistance * (!alert ? 1f : alertVisionMultiplier)) {
			return false;
		}
		Ray ray = new Ray(transform.position, playerPos - transform.position);
		// A sphere the size of the collider is cast so that the body fits through the gap, not
		// only the line of sight; trigger colliders are ignored.
		bool barrierInWay = Physics.SphereCast(ray, col.radius, out RaycastHit hitInfo, distance, obstacleLayers, QueryTriggerInteraction.Ignore);
		// If there are no obstacles seek the player
		if(!barrierInWay) {
			// Aims extraSeek past the player so that followers run on a little farther instead of
			// stopping at the spot.
			lastPos = playerPos + ray.direction * extraSeek;
			return true;
		}
		return false;
    }

	public void EatAtPosition(Vector3 position) {
		alert = false;
		lastEat = Time.time;
		lastPos = position;
		// Backdates lastTime so the next Update steers toward the prey at once.
		lastTime = lastEat - randomTime;
		eating = true;
		// Set animation to running state
		animatorController.SetFloat(animatorParamMoveSpeed, 1f);
	}

	public void Reset() {
		alert = false;
		eating = false;
		lastTime = -randomTime;
		lastEat = -eatTime;
	}

	public bool IsEating() {
		return eating;
	}

	public bool IsAlert() {
		return alert;
	}
}
