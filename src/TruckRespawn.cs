/*
 * Teleports any truck that enters the trigger to the position and rotation of respawnPoint.
 */
using UnityEngine;

public class TruckRespawn : MonoBehaviour
{
	public Transform respawnPoint;

    void OnTriggerEnter(Collider other) {
        TruckController truck = other.GetComponent<TruckController>();
		if(truck) {
			truck.transform.position = respawnPoint.position;
			truck.transform.rotation = respawnPoint.rotation;
		}
    }
}
