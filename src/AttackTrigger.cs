/*
 * Sits on a child object of an enemy. While a non-enemy agent stays in the trigger and the parent
 * is not already eating, the parent starts eating at that agent's position and the agent dies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AttackTrigger : MonoBehaviour
{
    FollowerController controller;
    PlayerController player;

    void Start() {
        controller = transform.parent.GetComponent<FollowerController>();
        player = FindObjectOfType<PlayerController>();
    }

    void OnTriggerStay(Collider other) {
        if(controller.IsEating()) {
            return;
        }

        AgentController agentController = other.GetComponent<AgentController>();
        if(agentController && !agentController.enemy) {
            controller.EatAtPosition(other.transform.position);
            agentController.Die();
        }
    }
}
