/*
 * When the player first enters it, the checkpoint deactivates every checkpoint, marks itself
 * active, makes its position the player's spawn point and asks each agent to record its respawn
 * pose.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour
{
	static int animatorParamActivate = Animator.StringToHash("activate");
	public Material activeMaterial;
	public Material inactiveMaterial;
	Animator animatorController;
	MeshRenderer renderer;
	AgentController playerAgent;
	AgentController[] agents;

	bool active = false;

    // Start is called before the first frame update
    void Start()
    {
		animatorController = GetComponentInChildren<Animator>();
		renderer = GetComponentInChildren<MeshRenderer>();
		renderer.material = inactiveMaterial;
		playerAgent = FindObjectOfType<PlayerController>().GetComponent<AgentController>();
		// Agents are collected once at Start, so agents created later are not told about
		// checkpoints.
		agents = FindObjectsOfType<AgentController>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(!active && other.gameObject.CompareTag("Player")) {
			animatorController.SetTrigger(animatorParamActivate);
			// Deactivate also runs on this checkpoint, before active is set back to true below.
			foreach(CheckPointController controller in FindObjectsOfType<CheckPointController>()) {
				controller.Deactivate();
			}
			active = true;
			renderer.material = activeMaterial;
			playerAgent.SetSpawnPoint(transform.position);
			for(int i=0; i < agents.Length; i++) {
				agents[i].Checkpoint();
			}
		}
    }

	public void Deactivate() {
		renderer.material = inactiveMaterial;
		active = false;
	}
}
