/*
 * Loads the scene named by nextScene when an object tagged Player enters the trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishController : MonoBehaviour
{
	public string nextScene;

    void OnTriggerEnter(Collider other) {
        if(other.gameObject.CompareTag("Player")) {
			SceneManager.LoadScene(nextScene);
		}
    }
}
