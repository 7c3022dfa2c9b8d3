/*
 * Moves the player from input relative to the camera's yaw and plays an action animation on the
 * Action button. Inside an ActionTrigger it shows the action symbol. During an Action-tagged
 * animation state it activates that trigger's bulldozer, dead tree or barrier. Death is handled
 * through AgentController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
	static int animatorParamMoveSpeed = Animator.StringToHash("moveSpeed");
	static int animatorParamAction = Animator.StringToHash("action");
	public GameObject actionSymbol;
	bool dead = false;
	Rigidbody rb;
	public float moveSpeed = 1f;
	public float moveSmoothing = 0.2f;
	public float moveThreshold = 0.05f;
	Animator animatorController;
	Transform cameraTransform;
	AgentController agentController;
	float lastAction;
	public float actionTime = 0.2f;
	GameController gameController;

    // Start is called before the first frame update
    void Start()
    {
		rb = GetComponent<Rigidbody>();
		animatorController = GetComponentInChildren<Animator>();
		cameraTransform = Camera.main.transform;
		agentController = GetComponent<AgentController>();
		lastAction = -actionTime;
		gameController = FindObjectOfType<GameController>();
    }

    void FixedUpdate()
    {
        if(agentController.IsDead()) {
			return;
		}

		float axisH = Input.GetAxis("Horizontal");
		float axisV = Input.GetAxis("Vertical");
		// Input is rotated by the camera's yaw only, so forward on the stick follows the view
		// direction across the ground plane.
		Vector3 moveDir = Quaternion.AngleAxis(cameraTransform.rotation.eulerAngles.y, Vector3.up) * new Vector3(axisH, 0, axisV);
		// Diagonal input such as (1, 0, 1) has a length of about 1.41 and is scaled back to 1, so
		// diagonal movement is no faster.
		if(moveDir.magnitude > 1f) {
			moveDir.Normalize();
		}
		Vector3 linearVelocity = moveSpeed * Vector3.ProjectOnPlane(moveDir, Vector3.up);
		// Only horizontal velocity is steered; the vertical part is kept so gravity and falls are
		// unaffected.
		rb.velocity = Vector3.Lerp(rb.velocity, new Vector3(linearVelocity.x, rb.velocity.y, linearVelocity.z), moveSmoothing);

		animatorController.SetFloat(animatorParamMoveSpeed, rb.velocity.magnitude / moveSpeed);

		if(rb.velocity.magnitude > moveThreshold) {
			transform.rotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(rb.velocity, Vector3.up), Vector3.up);
		}
    }

	void Update() {
		if(Input.GetButtonDown("Action")) {
			// Presses are ignored while an Action-tagged state is playing, so repeated presses
			// cannot restart the animation.
			if(!animatorController.GetCurrentAnimatorStateInfo(0).IsTag("Action")) {
				animatorController.SetTrigger(animatorParamAction);
				rb.velocity = Vector3.zero;
			}
		}

        if(Time.time > lastAction + actionTime) {
			actionSymbol.SetActive(false);
		}
	}

	public bool IsDead() {
		return agentController.IsDead();
	}

	public void Die() {
		agentController.Die();
	}

	void OnTriggerStay(Collider other) {
		ActionTrigger actionTrigger = other.GetComponent<ActionTrigger>();
		if(actionTrigger) {
			lastAction = Time.time;
			// For a barrier, the symbol appears only once the follower count reaches its
			// nFollowers; other triggers always show it.
			if(!actionTrigger.barrier || gameController.GetFollowerCount() >= actionTrigger.barrier.nFollowers) {
				actionSymbol.SetActive(true);
			}
			actionTrigger.Active();
			// Activation needs the player inside the trigger while the action animation plays. The
			// trigger object is then disabled so it stops firing.
			if(animatorController.GetCurrentAnimatorStateInfo(0).IsTag("Action")) {
				if(actionTrigger.bulldozer) {
					actionTrigger.bulldozer.Activate();
					actionTrigger.gameObject.SetActive(false);
				}

				if(actionTrigger.deadTree) {
					actionTrigger.deadTree.Activate();
					actionTrigger.gameObject.SetActive(false);
				}

				if(actionTrigger.barrier && gameController.GetFollowerCount() >= actionTrigger.barrier.nFollowers) {
					actionTrigger.barrier.Activate();
					actionTrigger.gameObject.SetActive(false);
				}
            }
		}
    }
}
