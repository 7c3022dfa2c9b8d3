using UnityEngine;

public class WolfController : MonoBehaviour
{
	bool alert = false;
	float lastAlert;
	Vector3 lastPos;
	Transform player;
	float lastTime;
	Vector3 moveDir;
	Rigidbody rb;
	SphereCollider col;
	public float seeDistance = 20f;
	public float moveSpeed = 6f;
	public float randomMove = 20f;
	public float randomTime = 0.4f;
	public float alertTime = 3f;
	public float extraSeek = 3f;

    // Start is called before the first frame update
    void Start()
    {
		lastTime = -randomTime;
        player = FindObjectOfType<PlayerController>().transform;
		rb = GetComponent<Rigidbody>();
		col = GetComponent<SphereCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        float t = Time.time;

        // Vision and steering refresh every randomTime seconds; FixedUpdate reuses the last
        // moveDir.
        if(t > lastTime + randomTime) {
			// Update position if enough time has passed
			lastTime = t;
			// Can the wolf see the player
			if(CanSeePlayer()) {
				alert = true;
				lastAlert = t;
			} else if(t > lastAlert + alertTime) {
				// If enough time has passed without seeing the player lose the alert
				alert = false;
			}

			if(alert) {
				// Set current velocity if we are alert
				moveDir = (Quaternion.AngleAxis((-1+2*Random.value)*randomMove, Vector3.up) * (lastPos - transform.position).normalized) * moveSpeed;
			}
		}
    }

	void FixedUpdate() {
		if(alert) {
			// Velocity is set outright, including its vertical part, so the wolf does not fall
			// while chasing.
			rb.velocity = moveDir;
		}
	}

	bool CanSeePlayer() {
		Vector3 playerPos = player.position;
		float distance = Vector3.Distance(transform.position, playerPos);
		// If player is too far don't even bother to check
		if(distance > seeDistance) {
			return false;
		}
		Ray ray = new Ray(transform.position, playerPos - transform.position);
		// Casts against layer mask 1 only; a hit on the player still counts as seeing them.
		bool barrierInWay = Physics.SphereCast(ray, col.radius, out RaycastHit hitInfo, distance, 1, QueryTriggerInteraction.Ignore);
		// If there are no obstacles or the obstacle is the player seek the player
		if(!barrierInWay || hitInfo.collider.gameObject.CompareTag("Player")) {
			// Aims extraSeek past the player so the wolf overshoots slightly.
			lastPos = playerPos + ray.direction * extraSeek;
			return true;
		}
		return false;
    }
}
