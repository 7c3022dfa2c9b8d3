/*
 * Disables any object tagged with killTag and kills any agent that stays inside the trigger.
 */
using UnityEngine;

public class TreeShredder : MonoBehaviour
{
	public string killTag = "Tree";

	void OnTriggerStay(Collider other) {
		if(other.CompareTag(killTag)) {
			other.gameObject.SetActive(false);
		}
		AgentController agentController = other.GetComponent<AgentController>();
		if(agentController) {
			agentController.Die();
		}
    }
}
