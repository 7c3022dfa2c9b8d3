/*
 * Drives a vehicle straight ahead once activated and turns on its shredding collider. Respawn puts
 * it back at its start pose, stops it and re-enables its ActionTrigger child, which
 * PlayerController disables on activation.
 */
using UnityEngine;

public class BulldozerController : MonoBehaviour
{
	public float moveSpeed = 6f;
	public BoxCollider shredCollider;
	Rigidbody rb;
	Vector3 moveDir;
	bool active = false;
	Animator animatorController;
	static int animatorParamActive = Animator.StringToHash("active");
	Vector3 startPosition;
	Quaternion startRotation;
	ActionTrigger trigger;

    // Start is called before the first frame update
    void Start()
    {
		rb = GetComponent<Rigidbody>();
		// The direction is fixed once at Start, so later rotation does not steer the vehicle.
		moveDir = transform.forward;
		shredCollider.gameObject.SetActive(false);
		animatorController = GetComponentInChildren<Animator>();
		startPosition = transform.position;
		startRotation = transform.rotation;
		trigger = GetComponentInChildren<ActionTrigger>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(active) {
			// Velocity is overwritten each physics step, including its vertical part, so moveDir
			// alone sets the motion.
			rb.velocity = moveDir * moveSpeed;
		}
    }

	public void Activate() {
		active = true;
		animatorController.SetBool(animatorParamActive, true);
		shredCollider.gameObject.SetActive(true);
	}

	public void Respawn() {
		transform.position = startPosition;
		transform.rotation = startRotation;
		rb.velocity = Vector3.zero;
		active = false;
		animatorController.SetBool(animatorParamActive, false);
		shredCollider.gameObject.SetActive(false);
		trigger.gameObject.SetActive(true);
	}
}
