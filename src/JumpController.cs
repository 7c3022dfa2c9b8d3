using UnityEngine;

public class JumpController : MonoBehaviour
{
	public LayerMask collisionLayers;
	Rigidbody rb;
	public float jumpStrength = 4f;
	public float distanceCheck = 1f;
	public float heightCheck = 1f;
	public float groundCheck = 0.1f;
	public float minVelocity = 3f;
	float lastTime;
	public float slowTime = 1f;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
		lastTime = -slowTime;
    }

    // Update is called once per frame
    void Update()
    {
        float t = Time.time;

		Vector3 vel = rb.velocity;

		// Checks at most once per slowTime after a jump and only when moving faster than
		// minVelocity.
		if(vel.magnitude > minVelocity && t > lastTime + slowTime) {
			// A low ray along the horizontal velocity must hit an obstacle and a ray heightCheck higher
			// must be clear, so the agent only hops over low ledges.
			Ray ray = new Ray(transform.position + new Vector3(0, groundCheck, 0), new Vector3(vel.x, 0, vel.z));
			if (Physics.Raycast(ray, distanceCheck, collisionLayers, QueryTriggerInteraction.Ignore)) {
				ray.origin += new Vector3(0, heightCheck, 0);
				if(!Physics.Raycast(ray, distanceCheck, collisionLayers, QueryTriggerInteraction.Ignore)) {
					lastTime = Time.time;
					rb.velocity = new Vector3(rb.velocity.x, jumpStrength, rb.velocity.z);
				}
			}
		}
    }

	public bool IsSlow() {
		// True for slowTime seconds after the last jump; followers use this to slow enemies down.
		return Time.time < lastTime + slowTime;
	}
}
