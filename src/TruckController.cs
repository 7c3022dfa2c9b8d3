/*
 * Moves forward at a constant speed each physics step and kills any agent touching its trigger.
 */
using UnityEngine;

public class TruckController : MonoBehaviour
{
	public float moveSpeed = 10f;

    void FixedUpdate() {
        transform.position += transform.forward * moveSpeed * Time.fixedDeltaTime;
    }

	void OnTriggerStay(Collider other) {
		AgentController agentController = other.GetComponent<AgentController>();
		if(agentController) {
			agentController.Die();
		}
	}
}
